using BRARENEX.DAL.Core.Base;
using System;
using System.Data;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// One mail policy assigned to a user, identified by UserId, PolicyName and PolicyType.
    /// </summary>
    public class ExchangeUserPolicy : BusinessBaseObject
    {
        #region Properties
        
		/// <summary>
		/// Database field - exchange_user_policy.exchange_user_policy_id
		/// Type - int
		/// </summary>
		private int _ExchangeUserPolicyId;
		public int ExchangeUserPolicyId {
			get
			{
				return this._ExchangeUserPolicyId;
			}
			set
			{
				this._ExchangeUserPolicyId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_user_policy.user_id
		/// Type - int
		/// </summary>
		private int _UserId;
		/// <summary>
		/// Defaults to 0 until set. The class does not check that the user exists or that the user
		/// has only one policy of a given type.
		/// </summary>
		public int UserId {
			get
			{
				return this._UserId;
			}
			set
			{
				this._UserId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_user_policy.policy_name
		/// Type - string
		/// </summary>
		private string _PolicyName;
		public string PolicyName {
			get
			{
				return this._PolicyName;
			}
			set
			{
				this._PolicyName = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_user_policy.policy_type
		/// Type - string
		/// </summary>
		private string _PolicyType;
		public string PolicyType {
			get
			{
				return this._PolicyType;
			}
			set
			{
				this._PolicyType = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_user_policy.server_role_id
		/// Type - int
		/// </summary>
		private int _ServerRoleId;
		/// <summary>
		/// A plain int kept apart from the user.
		/// </summary>
		public int ServerRoleId {
			get
			{
				return this._ServerRoleId;
			}
			set
			{
				this._ServerRoleId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_user_policy.flag
		/// Type - string
		/// </summary>
		private string _Flag;
		/// <summary>
		/// A free-form string. Nothing here limits which values it may hold.
		/// </summary>
		public string Flag {
			get
			{
				return this._Flag;
			}
			set
			{
				this._Flag = value;
			}
		}
		
		#endregion
		
        #region Public Methods
		
		public override bool MapData(DataRow row)
		{
			return true;
		}
		
		#endregion
    }
}
