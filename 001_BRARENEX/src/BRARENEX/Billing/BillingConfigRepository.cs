/*
 * Implements IRepository for BillingConfig over RepositoryBase as an internal class, with each
 * member answering without touching any stored data.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Billing {
		internal class BillingConfigRepository:RepositoryBase,IRepository<BillingConfig>
	    {   
			public int AddOrUpdate ( BillingConfig entity )
			{   
				return 0;
			}
			
			public void Delete ( int id, int deletedBy )
			{
			}
			
			public BillingConfig Get ( int id )
			{
				return null;
			}
			
			/// <summary>
			/// Returns null, not an empty collection, whatever the criteria hold.
			/// </summary>
			public EntityCollection<BillingConfig> List ( BillingConfig criteria )
			{				
				return null;
			}
		}
}
