/*
 * Holds one dependency link between two conditions as three plain integers: the link's own id, the
 * condition that has the dependency, and the condition it depends on. Each property reads and
 * writes its private backing field directly, with no checks, so zero, negative or repeated ids are
 * stored as given.
 */
using BRARENEX.DAL.Core.Base;
using System;
using System.Data;

namespace BRARENEX.DAL.Entities
{
    public class ExchangeTransRuleCondDependency : BusinessBaseObject
    {
        #region Properties
        
		/// <summary>
		/// Database field - exchange_trans_rule_cond_dependency.trans_rules_cond_dependencies_id
		/// Type - int
		/// </summary>
		private int _TransRulesCondDependenciesId;
		public int TransRulesCondDependenciesId {
			get
			{
				return this._TransRulesCondDependenciesId;
			}
			set
			{
				this._TransRulesCondDependenciesId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_trans_rule_cond_dependency.trans_rule_condition_id
		/// Type - int
		/// </summary>
		private int _TransRuleConditionId;
		public int TransRuleConditionId {
			get
			{
				return this._TransRuleConditionId;
			}
			set
			{
				this._TransRuleConditionId = value;
			}
		}
		
		/// <summary>
		/// Database field - exchange_trans_rule_cond_dependency.depends_on_condition_id
		/// Type - int
		/// </summary>
		private int _DependsOnConditionId;
		/// <summary>
		/// No check ties this value to TransRuleConditionId; the two are stored separately, so an
		/// equal or unknown id is kept unchanged.
		/// </summary>
		public int DependsOnConditionId {
			get
			{
				return this._DependsOnConditionId;
			}
			set
			{
				this._DependsOnConditionId = value;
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
