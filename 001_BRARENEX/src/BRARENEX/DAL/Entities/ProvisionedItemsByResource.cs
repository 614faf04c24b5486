/*
 * Carries one result row that pairs an integer ErrorId with two text values, a violation report
 * and a provisioned-items listing, as plain get/set properties.
 */
using System;
using System.Data;
using System.Resources;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core;
namespace BRARENEX.DAL.Entities
{
	public class ProvisionedItemsByResource : BusinessBaseObject
	{
		public ProvisionedItemsByResource()
		{

		}
		
		/// <summary>
		/// On a new instance ErrorId is 0 and both strings are null.
		/// </summary>
		private System.Int32 _ErrorId;
		public System.Int32 ErrorId
		{
			get { return _ErrorId; } set { _ErrorId = value; } 
		}
		
		private System.String _ViolationReport;
		public System.String ViolationReport
		{
			get { return _ViolationReport; } set { _ViolationReport = value; } 
		}
		
		private System.String _ProvisionedItems;
		public System.String ProvisionedItems
		{
			get { return _ProvisionedItems; } set { _ProvisionedItems = value; } 
		}
		
		#region "Mapping"

		public override bool MapData(DataRow row)
		{
			return true;
		}

		#endregion
	}
}
