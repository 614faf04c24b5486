/*
 * Describes one registrar pool by its name and whether it is assigned; the values start as null
 * and false, since the constructor sets nothing.
 */
#region Imports
using BRARENEX.Common;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeRegistrarPoolModel
    {
        #region Constructors
        public SkypeRegistrarPoolModel()
        { }
        #endregion Constructors

        #region Properties
        public string PoolName { get; set; }
        public bool IsAssigned { get; set; }
        #endregion Properties
    }
}
