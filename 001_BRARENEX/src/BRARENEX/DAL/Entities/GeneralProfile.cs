/*
 * Describes one configurable profile property: its id and name, a text default value, and three
 * Boolean flags for visibility, disabled state and whether a value is required. The members are
 * independent field-backed properties with no cross-checks between them.
 */
using System;
using System.Data;
using System.Resources;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core;
namespace BRARENEX.DAL.Entities
{
	public class GeneralProfile : BusinessBaseObject
	{
		public GeneralProfile()
		{

		}
		
		private System.Int32 _PropertyId;
		public System.Int32 PropertyId
		{
			get { return _PropertyId; } set { _PropertyId = value; } 
		}
		
		private System.String _PropertyName;
		public System.String PropertyName
		{
			get { return _PropertyName; } set { _PropertyName = value; } 
		}
		
		private System.String _DefaultValue;
		public System.String DefaultValue
		{
			get { return _DefaultValue; } set { _DefaultValue = value; } 
		}
		
		/// <summary>
		/// All three flags start false on a new instance, so a fresh object is hidden, enabled and
		/// optional until they are set.
		/// </summary>
		private System.Boolean _IsVisible;
		public System.Boolean IsVisible
		{
			get { return _IsVisible; } set { _IsVisible = value; } 
		}
		
		private System.Boolean _IsDisabled;
		public System.Boolean IsDisabled
		{
			get { return _IsDisabled; } set { _IsDisabled = value; } 
		}
		
		private System.Boolean _IsRequired;
		public System.Boolean IsRequired
		{
			get { return _IsRequired; } set { _IsRequired = value; } 
		}
		
		#region "Mapping"

		public override bool MapData(DataRow row)
		{
			return true;
		}

		#endregion
	}
}
