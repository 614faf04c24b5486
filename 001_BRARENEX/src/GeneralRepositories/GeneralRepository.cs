/*
 * Implements IRepository<General> without any database access. AddOrUpdate always returns 0,
 * Delete does nothing, Get returns a fresh empty General, and List returns an empty collection.
 * The class has no access modifier, so it is internal to its assembly.
 */
#region References

using System.Collections.Generic;
using System.Data.Common;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Entities;


#endregion

namespace GeneralRepositories
{
    class GeneralRepository : RepositoryBase, IRepository<General>
    {
        public int AddOrUpdate(General Message)
        {
            return 0;
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public General Get(int id)
        {
            General Message = new General();
            return Message;
        }
        public EntityCollection<General> List(General creteria)
        {
            EntityCollection<General> Messages = new EntityCollection<General>();

            return Messages;
        }
    }
}
