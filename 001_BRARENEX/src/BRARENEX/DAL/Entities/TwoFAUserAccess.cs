using System;
using System.Data;
#region custom using  
#endregion
namespace BRARENEX.DAL.Entities
{       
    /// <summary>
    /// One row of [TwoFAUserAccesses]. UserId is marked as the primary key, so only one access id
    /// per user fits unless the table differs.
    /// </summary>
    public class TwoFAUserAccess :BRARENEX.DAL.Core.Base.BusinessBaseObject // Base
    {
        #region Private Variables 
        int _userId;
        int _userAccessId; 
        #endregion 
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFAUserAccesses].[UserId]  
		/// Data Type : int
		/// Primary Key : True</summary> 
		public int UserId
		{
			get
			{              
			    return _userId;                
			}
			set { _userId = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFAUserAccesses].[UserAccessId]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int UserAccessId
		{
			get
			{              
			    return _userAccessId;                
			}
			set { _userAccessId = value; }
		}
		/// <summary>
		/// Always returns true without reading the row, leaving both ids at 0.
		/// </summary>
		public override bool MapData(DataRow row) {
			return true;
		}
    } //End of class TwoFAUserAccess
} //End of namespace
