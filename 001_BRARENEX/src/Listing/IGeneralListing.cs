/*
 * Declares listing of General entities filtered by a criteria General.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;

namespace Listing
{
    interface IGeneralListing
    {
        EntityCollection<General> List(General p0);
    }
}
