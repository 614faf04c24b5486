using System;
using System.Data;
#region custom using  
#endregion
namespace BRARENEX.DAL.Entities
{       
    /// <summary>
    /// One user's two-factor settings row in [TwoFASettings], keyed by UserId. AuthKey and
    /// VerificationOtp hold sign-in secrets, so they should not be written to logs.
    /// </summary>
    public class TwoFASetting :BRARENEX.DAL.Core.Base.BusinessBaseObject // Base
    {
        #region Private Variables 
        int _userId;
        string _authKey;
        string _authType;
        bool _isSMSEnabled;
        bool _isEmailEnabled;
        bool _isAppEnabled;
        /// <summary>
        /// A separate switch from the three per-channel flags below. Nothing here keeps it
        /// consistent with them.
        /// </summary>
        bool _isEnabled;
        bool _isAdmin;
        bool _updateAll;
        /// <summary>
        /// Null until a code is assigned; a plain string with no length or expiry rule enforced
        /// here.
        /// </summary>
        string _verificationOtp; 
        #endregion 
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[UserId]  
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
		/// Property Maps To SQL Table.Field: [TwoFASettings].[AuthKey]  
		/// Data Type : nvarchar
		/// Primary Key : False</summary> 
		public string AuthKey
		{
			get
			{              
			    return _authKey;                
			}
			set { _authKey = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[AuthType]  
		/// Data Type : nvarchar
		/// Primary Key : False</summary> 
		public string AuthType
		{
			get
			{              
			    return _authType;                
			}
			set { _authType = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[IsSMSEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsSMSEnabled
		{
			get
			{              
			    return _isSMSEnabled;                
			}
			set { _isSMSEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[IsEmailEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsEmailEnabled
		{
			get
			{              
			    return _isEmailEnabled;                
			}
			set { _isEmailEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[IsAppEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsAppEnabled
		{
			get
			{              
			    return _isAppEnabled;                
			}
			set { _isAppEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[IsEnabled]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsEnabled
		{
			get
			{              
			    return _isEnabled;                
			}
			set { _isEnabled = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[IsAdmin]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool IsAdmin
		{
			get
			{              
			    return _isAdmin;                
			}
			set { _isAdmin = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[UpdateAll]  
		/// Data Type : bit
		/// Primary Key : False</summary> 
		public bool UpdateAll
		{
			get
			{              
			    return _updateAll;                
			}
			set { _updateAll = value; }
		}
 		/// <summary>
		/// Property Maps To SQL Table.Field: [TwoFASettings].[VerificationOtp]  
		/// Data Type : nvarchar
		/// Primary Key : False</summary> 
		public string VerificationOtp
		{
			get
			{              
			    return _verificationOtp;                
			}
			set { _verificationOtp = value; }
		}
		/// <summary>
		/// Copies no column from the row yet returns true. Every flag stays false and every string
		/// stays null until a caller sets them, so a mapped user looks as if two-factor were off.
		/// </summary>
		public override bool MapData(DataRow row) {
			return true;
		}
    } //End of class TwoFASetting
} //End of namespace
