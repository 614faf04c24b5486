/*
 * Holds one exchange policy record keyed by ExchangePolicyId and linked to a server role through
 * ServerRoleId. It also carries the policy's name, its type text, a default marker and a free-form
 * Flag string. Each property simply stores and returns its backing field.
 */
using System;
using System.Data;
using System.Resources;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core;
namespace BRARENEX.DAL.Entities
{
	public class ExchangePolicy : BusinessBaseObject
	{
		public ExchangePolicy()
		{

		}
		
		private System.Int32 _ExchangePolicyId;
		public System.Int32 ExchangePolicyId
		{
			get { return _ExchangePolicyId; } set { _ExchangePolicyId = value; } 
		}
		
		private System.String _PolicyName;
		public System.String PolicyName
		{
			get { return _PolicyName; } set { _PolicyName = value; } 
		}
		
		private System.String _PolicyType;
		public System.String PolicyType
		{
			get { return _PolicyType; } set { _PolicyType = value; } 
		}
		
		private System.Int32 _ServerRoleId;
		public System.Int32 ServerRoleId
		{
			get { return _ServerRoleId; } set { _ServerRoleId = value; } 
		}
		
		/// <summary>
		/// This is false on a new instance, and this class does not check how many policies are
		/// marked as default.
		/// </summary>
		private System.Boolean _IsDefault;
		public System.Boolean IsDefault
		{
			get { return _IsDefault; } set { _IsDefault = value; } 
		}
		
		private System.String _Flag;
		public System.String Flag
		{
			get { return _Flag; } set { _Flag = value; } 
		}
		
		#region "Mapping"

		public override bool MapData(DataRow row)
		{
			return true;
		}

		#endregion
	}
}
