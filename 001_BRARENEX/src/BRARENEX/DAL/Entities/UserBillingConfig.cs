using System;
using System.Data;
#region custom using  
#endregion
namespace BRARENEX.DAL.Entities
{       
    /// <summary>
    /// Billing terms for one user in [UserBillingConfigs], keyed by UserConfigId and linked to
    /// BillingConfigId and UserId.
    /// </summary>
    public class UserBillingConfig :BRARENEX.DAL.Core.Base.BusinessBaseObject // Base
    {
        #region Private Variables 
        int _userConfigId;
        int _billingConfigId;
        int _userId;
        string _userName;
        /// <summary>
        /// The four durations and UsagePercentage are nullable to carry SQL NULL, so callers must
        /// tell "not set" apart from 0. The units are not fixed here.
        /// </summary>
        int? _gracePeriodDuration;
        int? _accessLockDuration;
        int? _deleteUserDuration;
        int? _suspendAfter;
        int? _usagePercentage;
        bool _autoBilling;
        bool _invoiceEnabled;
        /// <summary>
        /// Both money columns map to decimal, which holds SQL money's four decimal places without
        /// rounding, for example 1250.5000.
        /// </summary>
        decimal _creditLimit;
        decimal _defaultDiscount;
        string _flag; 
        #endregion 
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[UserConfigId]  
		/// Data Type : int
		/// Primary Key : True</summary> 
		public int UserConfigId
		{
			get
			{              
			    return _userConfigId;                
			}
			set { _userConfigId = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[BillingConfigId]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int BillingConfigId
		{
			get
			{              
			    return _billingConfigId;                
			}
			set { _billingConfigId = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[UserId]  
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
		/// Has no column mapping, unlike its neighbours. It is carried alongside the row, such as
		/// for display, and is not part of the table.
		/// </summary>
		public string UserName
		{
			get
			{              
			    return _userName;                
			}
			set { _userName = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[GracePeriodDuration]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int? GracePeriodDuration
		{
			get
			{              
			    return _gracePeriodDuration;                
			}
			set { _gracePeriodDuration = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[AccessLockDuration]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int? AccessLockDuration
		{
			get
			{              
			    return _accessLockDuration;                
			}
			set { _accessLockDuration = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[DeleteUserDuration]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int? DeleteUserDuration
		{
			get
			{              
			    return _deleteUserDuration;                
			}
			set { _deleteUserDuration = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[SuspendAfter]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int? SuspendAfter
		{
			get
			{              
			    return _suspendAfter;                
			}
			set { _suspendAfter = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[UsagePercentage]  
		/// Data Type : int
		/// Primary Key : False</summary> 
		public int? UsagePercentage
		{
			get
			{              
			    return _usagePercentage;                
			}
			set { _usagePercentage = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[AutoBilling]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool AutoBilling
		{
			get
			{              
			    return _autoBilling;                
			}
			set { _autoBilling = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[InvoiceEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool InvoiceEnabled
		{
			get
			{              
			    return _invoiceEnabled;                
			}
			set { _invoiceEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[CreditLimit]  
		/// Data Type : money
		/// Primary Key : False</summary> 
		public decimal CreditLimit
		{
			get
			{              
			    return _creditLimit;                
			}
			set { _creditLimit = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[DefaultDiscount]  
		/// Data Type : money
		/// Primary Key : False</summary> 
		public decimal DefaultDiscount
		{
			get
			{              
			    return _defaultDiscount;                
			}
			set { _defaultDiscount = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [UserBillingConfigs].[Flag]  
		/// Data Type : nvarchar
		/// Primary Key : False</summary> 
		public string Flag
		{
			get
			{              
			    return _flag;                
			}
			set { _flag = value; }
		}
        // Per-user limits and billing state (UsersController)
        public int ResourceCapacity { get; set; }
        public int KeyResourceMaxDiskSpaceInMb { get; set; }
        public int KeyResourceMaxDatabaseSizeInMb { get; set; }
        public decimal PurchaseLimit { get; set; }
        public int ModifiedBy { get; set; }
        public bool IsInBillingCycle { get; set; }
        public bool IsDefaulter { get; set; }

		/// <summary>
		/// Ignores the row and returns true, so nullable fields stay null, bools false and decimals
		/// 0 unless set elsewhere.
		/// </summary>
        public override bool MapData(DataRow row) {
			return true;
		}
    } //End of class UserBillingConfig
} //End of namespace
