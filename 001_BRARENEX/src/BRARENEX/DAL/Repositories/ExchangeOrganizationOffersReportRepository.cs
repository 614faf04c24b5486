/*
 * Implements IRepository<ExchangeOrganizationOffersReport> with members that run no SQL:
 * AddOrUpdate returns 0, Get and List return null, and Delete has an empty body, so nothing is
 * stored or loaded through this class.
 */
#region Namespace
using System.Collections.Generic;

using System.Data.SqlClient;

using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
#endregion
namespace BRARENEX.DAL.Repositories
{
    public class ExchangeOrganizationOffersReportRepository : RepositoryBase, IRepository<ExchangeOrganizationOffersReport>
    {
        #region EntityManager

        public int AddOrUpdate(ExchangeOrganizationOffersReport messageUser)
        {
            return 0;
        }

        public void Delete(int id , int deletedBy)
        {
        }

        public  ExchangeOrganizationOffersReport Get(int id)
        {
            return null;
        }

        public EntityCollection<ExchangeOrganizationOffersReport> List(ExchangeOrganizationOffersReport creteria)
        {
            return null;
        }

        #endregion

    }
}
