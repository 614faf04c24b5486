/*
 * Implements IRepository for BillingFilterReport over RepositoryBase as an internal class, and no
 * member reads or writes storage.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Reporting {
		internal class BillingFilterReportRepository:RepositoryBase,IRepository<BillingFilterReport>
	    {   
			public int AddOrUpdate ( BillingFilterReport entity )
			{   
				return 0;
			}
			
			public void Delete ( int id, int deletedBy )
			{
			}
			
			/// <summary>
			/// Returns null for any id, so callers cannot tell a missing report from any other
			/// case.
			/// </summary>
			public BillingFilterReport Get ( int id )
			{
				return null;
			}
			
			public EntityCollection<BillingFilterReport> List ( BillingFilterReport criteria )
			{				
				return null;
			}
		}
}
