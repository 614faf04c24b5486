/*
 * Holds one currency record (id, code, name, display symbol, deleted and activation flags)
 * together with sort and page settings. One instance can therefore act both as a row value and as
 * paging criteria through IPagingCriteria. Each member is a plain field-backed property with no
 * checks or conversion.
 */
using System;
using System.Data;
using System.Resources;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core;
using Paging;
namespace BRARENEX.DAL.Entities
{
	public class Currency : BusinessBaseObject, IPagingCriteria
	{
		public Currency()
		{

		}
		
		private System.Int32 _CurrencyId;
		public System.Int32 CurrencyId
		{
			get { return _CurrencyId; } set { _CurrencyId = value; } 
		}
		
		private System.String _CurrencyCode;
		public System.String CurrencyCode
		{
			get { return _CurrencyCode; } set { _CurrencyCode = value; } 
		}
		
		private System.String _CurrencyName;
		public System.String CurrencyName
		{
			get { return _CurrencyName; } set { _CurrencyName = value; } 
		}
		
		private System.String _DisplaySymbol;
		public System.String DisplaySymbol
		{
			get { return _DisplaySymbol; } set { _DisplaySymbol = value; } 
		}
		
		private System.Boolean _IsDeleted;
		public System.Boolean IsDeleted
		{
			get { return _IsDeleted; } set { _IsDeleted = value; } 
		}
		
		/// <summary>
		/// This is nullable, so it has three states and stays null until assigned, whereas
		/// IsDeleted starts false.
		/// </summary>
		private System.Nullable<System.Boolean> _IsActivated;
		public System.Nullable<System.Boolean> IsActivated
		{
			set { _IsActivated = value; } get { return _IsActivated; }
		}
		
		private System.String _SortOrder;
		public System.String SortOrder
		{
			get { return _SortOrder; } set { _SortOrder = value; } 
		}
		
		private System.String _SortBy;
		public System.String SortBy
		{
			get { return _SortBy; } set { _SortBy = value; } 
		}
		
		/// <summary>
		/// A new instance starts with CurrentPage and PageSize at 0 and both sort strings null, and
		/// no range is enforced here.
		/// </summary>
		private System.Int32 _CurrentPage;
		public System.Int32 CurrentPage
		{
			get { return _CurrentPage; } set { _CurrentPage = value; } 
		}
		
		private System.Int32 _PageSize;
		public System.Int32 PageSize
		{
			get { return _PageSize; } set { _PageSize = value; } 
		}
		
		
#region "Mapping"

		public override bool MapData(DataRow row)
		{
			return true;
		}

#endregion
	}
}
