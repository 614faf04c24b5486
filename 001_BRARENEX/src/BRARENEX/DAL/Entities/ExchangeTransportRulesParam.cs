using BRARENEX.DAL.Core.Base;
using System;
using System.Data;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// One parameter row belonging to a transport rule, linked through TransportRuleId. The class
    /// itself never checks that the rule exists.
    /// </summary>
    public class ExchangeTransportRulesParam : BusinessBaseObject
    {
        #region Properties
        
		/// <summary>
		/// Database field - exchange_transport_rules_param.exchange_transport_rules_param_id
		/// Type - int
		/// </summary>
		private int _ExchangeTransportRulesParamId;
		public int ExchangeTransportRulesParamId {
			get
			{
				return this._ExchangeTransportRulesParamId;
			}
			set
			{
				this._ExchangeTransportRulesParamId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.transport_rule_id
		/// Type - int
		/// </summary>
		private int _TransportRuleId;
		/// <summary>
		/// A plain int with no link to an ExchangeTransportRules instance. It defaults to 0 until
		/// assigned.
		/// </summary>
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
		/// Database field - exchange_transport_rules_param.param_id
		/// Type - int
		/// </summary>
		private int _ParamId;
		public int ParamId {
			get
			{
				return this._ParamId;
			}
			set
			{
				this._ParamId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.param_type
		/// Type - string
		/// </summary>
		private string _ParamType;
		public string ParamType {
			get
			{
				return this._ParamType;
			}
			set
			{
				this._ParamType = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.cmd_param
		/// Type - string
		/// </summary>
		private string _CmdParam;
		public string CmdParam {
			get
			{
				return this._CmdParam;
			}
			set
			{
				this._CmdParam = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.param
		/// Type - string
		/// </summary>
		private string _Param;
		public string Param {
			get
			{
				return this._Param;
			}
			set
			{
				this._Param = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.value
		/// Type - string
		/// </summary>
		private string _Value;
		public string Value {
			get
			{
				return this._Value;
			}
			set
			{
				this._Value = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_transport_rules_param.is_exception
		/// Type - bool
		/// </summary>
		private bool _IsException;
		/// <summary>
		/// The same parameter shape is used for both conditions and exceptions. This flag is the
		/// only field here that tells them apart.
		/// </summary>
		public bool IsException {
			get
			{
				return this._IsException;
			}
			set
			{
				this._IsException = value;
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
