using BRARENEX.DAL.Core.Base;
using System;
using System.Data;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Holds one mail transport rule row with its schedule and options. Every property is a plain
    /// backing field with no validation, so any value, including null strings, is stored as given.
    /// </summary>
    public class ExchangeTransportRules : BusinessBaseObject
    {
        #region Properties
        
		/// <summary>
		/// Database field - exchange_transport_rules.transport_rule_id
		/// Type - int
		/// </summary>
		private int _TransportRuleId;
		public int TransportRuleId {
			get
			{
				return this._TransportRuleId;
			}
			set
			{
				this._TransportRuleId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.transport_rule_name
		/// Type - string
		/// </summary>
		private string _TransportRuleName;
		public string TransportRuleName {
			get
			{
				return this._TransportRuleName;
			}
			set
			{
				this._TransportRuleName = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.organization_id
		/// Type - int
		/// </summary>
		private int _OrganizationId;
		public int OrganizationId {
			get
			{
				return this._OrganizationId;
			}
			set
			{
				this._OrganizationId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.server_role_id
		/// Type - int
		/// </summary>
		private int _ServerRoleId;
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
		/// Database field - exchange_transport_rules.is_disabled
		/// Type - bool
		/// </summary>
		private bool _IsDisabled;
		public bool IsDisabled {
			get
			{
				return this._IsDisabled;
			}
			set
			{
				this._IsDisabled = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.priority
		/// Type - int
		/// </summary>
		private int _Priority;
		public int Priority {
			get
			{
				return this._Priority;
			}
			set
			{
				this._Priority = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.is_severty_level
		/// Type - bool
		/// </summary>
		private bool _IsSevertyLevel;
		/// <summary>
		/// This flag and SevertyLevel are independent fields. Setting one never changes the other,
		/// so callers must keep them consistent.
		/// </summary>
		public bool IsSevertyLevel {
			get
			{
				return this._IsSevertyLevel;
			}
			set
			{
				this._IsSevertyLevel = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.severty_level
		/// Type - string
		/// </summary>
		private string _SevertyLevel;
		public string SevertyLevel {
			get
			{
				return this._SevertyLevel;
			}
			set
			{
				this._SevertyLevel = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.rule_mode
		/// Type - string
		/// </summary>
		private string _RuleMode;
		public string RuleMode {
			get
			{
				return this._RuleMode;
			}
			set
			{
				this._RuleMode = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.match_sender_address_in
		/// Type - string
		/// </summary>
		private string _MatchSenderAddressIn;
		public string MatchSenderAddressIn {
			get
			{
				return this._MatchSenderAddressIn;
			}
			set
			{
				this._MatchSenderAddressIn = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.stop_processing_more_rules
		/// Type - bool
		/// </summary>
		private bool _StopProcessingMoreRules;
		public bool StopProcessingMoreRules {
			get
			{
				return this._StopProcessingMoreRules;
			}
			set
			{
				this._StopProcessingMoreRules = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.defer_message
		/// Type - bool
		/// </summary>
		private bool _DeferMessage;
		public bool DeferMessage {
			get
			{
				return this._DeferMessage;
			}
			set
			{
				this._DeferMessage = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.isactivation_set
		/// Type - bool
		/// </summary>
		private bool _IsActivationSet;
		/// <summary>
		/// Nothing here ties this flag to ActivationDate or ActivationTime. Those keep their
		/// values, or their defaults, whether or not the flag is set.
		/// </summary>
		public bool IsActivationSet {
			get
			{
				return this._IsActivationSet;
			}
			set
			{
				this._IsActivationSet = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.activation_date
		/// Type - DateTime
		/// </summary>
		private DateTime _ActivationDate;
		/// <summary>
		/// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null.
		/// </summary>
		public DateTime ActivationDate {
			get
			{
				return this._ActivationDate;
			}
			set
			{
				this._ActivationDate = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.activation_time
		/// Type - TimeSpan
		/// </summary>
		private System.TimeSpan _ActivationTime;
		/// <summary>
		/// This setter does not update ActivationTimeTicks, and that setter does not update this
		/// one. Both must be written if both are used.
		/// </summary>
		public System.TimeSpan ActivationTime {
			get
			{
				return this._ActivationTime;
			}
			set
			{
				this._ActivationTime = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.isdeactivation_set
		/// Type - bool
		/// </summary>
		private bool _IsDeactivationSet;
		/// <summary>
		/// As with activation, this flag does not clear or check DeactivationDate or
		/// DeactivationTime.
		/// </summary>
		public bool IsDeactivationSet {
			get
			{
				return this._IsDeactivationSet;
			}
			set
			{
				this._IsDeactivationSet = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.deactivation_date
		/// Type - DateTime
		/// </summary>
		private DateTime _DeactivationDate;
		/// <summary>
		/// An unset date reads as DateTime.MinValue. Code that compares it with ActivationDate must
		/// handle that default.
		/// </summary>
		public DateTime DeactivationDate {
			get
			{
				return this._DeactivationDate;
			}
			set
			{
				this._DeactivationDate = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.deactivation_time
		/// Type - TimeSpan
		/// </summary>
		private System.TimeSpan _DeactivationTime;
		public System.TimeSpan DeactivationTime {
			get
			{
				return this._DeactivationTime;
			}
			set
			{
				this._DeactivationTime = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.comment
		/// Type - string
		/// </summary>
		private string _Comment;
		public string Comment {
			get
			{
				return this._Comment;
			}
			set
			{
				this._Comment = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.flag
		/// Type - string
		/// </summary>
		private string _Flag;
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
		
		/// <summary>
		/// Database field - exchange_transport_rules.activation_time_ticks
		/// Type - long
		/// </summary>
		private long _ActivationTimeTicks;
		/// <summary>
		/// A long in TimeSpan ticks counts 10,000,000 per second, so one hour is 36,000,000,000.
		/// This field is stored separately from ActivationTime and is not derived from it.
		/// </summary>
		public long ActivationTimeTicks {
			get
			{
				return this._ActivationTimeTicks;
			}
			set
			{
				this._ActivationTimeTicks = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules.deactivation_time_ticks
		/// Type - long
		/// </summary>
		private long _DeactivationTimeTicks;
		/// <summary>
		/// Kept separately from DeactivationTime. Neither setter updates the other.
		/// </summary>
		public long DeactivationTimeTicks {
			get
			{
				return this._DeactivationTimeTicks;
			}
			set
			{
				this._DeactivationTimeTicks = value;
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
