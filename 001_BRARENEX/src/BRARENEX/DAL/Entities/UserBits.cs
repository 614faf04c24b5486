using System;
using System.Data;
#region custom using  
#endregion
namespace BRARENEX.DAL.Entities
{       
    /// <summary>
    /// Per-user feature and update flags from [UserBits]. UserId is not marked as the key here, so
    /// uniqueness per user is not implied by this class.
    /// </summary>
    public class UserBits :BRARENEX.DAL.Core.Base.BusinessBaseObject // Base
    {
        #region Private Variables 
        bool _isClickApp;
        int _userId;
        bool _planEnabled;
        /// <summary>
        /// A non-nullable DateTime defaults to DateTime.MinValue (year 1). That is earlier than SQL
        /// datetime's minimum of 1753, so an unset value fails if written to that column.
        /// </summary>
        DateTime _cAndILastUpdatedOn;
        /// <summary>
        /// The CAndI pair and the MP pair each keep a last-updated time beside an "update
        /// available" flag. Nothing in this class ties the two together.
        /// </summary>
        bool _cAndIUpdateAvailable;
        DateTime _mPLastUpdatedOn;
        bool _mPUpdateAvailable; 
        #endregion 
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[IsClickApp]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsClickApp
		{
			get
			{              
			    return _isClickApp;                
			}
			set { _isClickApp = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[UserId]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int UserId
		{
			get
			{              
			    return _userId;                
			}
			set { _userId = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[PlanEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool PlanEnabled
		{
			get
			{              
			    return _planEnabled;                
			}
			set { _planEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[CAndILastUpdatedOn]  
		/// Data Type : datetime
		/// Primary Key : False</summary> 
		public DateTime CAndILastUpdatedOn
		{
			get
			{              
			    return _cAndILastUpdatedOn;                
			}
			set { _cAndILastUpdatedOn = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[CAndIUpdateAvailable]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool CAndIUpdateAvailable
		{
			get
			{              
			    return _cAndIUpdateAvailable;                
			}
			set { _cAndIUpdateAvailable = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[MPLastUpdatedOn]  
		/// Data Type : datetime
		/// Primary Key : False</summary> 
		public DateTime MPLastUpdatedOn
		{
			get
			{              
			    return _mPLastUpdatedOn;                
			}
			set { _mPLastUpdatedOn = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBits].[MPUpdateAvailable]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool MPUpdateAvailable
		{
			get
			{              
			    return _mPUpdateAvailable;                
			}
			set { _mPUpdateAvailable = value; }
		}
		/// <summary>
		/// Returns true without reading any column, leaving both dates at DateTime.MinValue and all
		/// flags false.
		/// </summary>
		public override bool MapData(DataRow row) {
			return true;
		}
    } //End of class UserBits
} //End of namespace
