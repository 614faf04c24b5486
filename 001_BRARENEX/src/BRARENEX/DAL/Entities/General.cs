#region using directives
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BRARENEX.DAL.Core.Base;
using System.Xml.Serialization;

#endregion

namespace BRARENEX.DAL.Entities
{
#region General

	/// <summary>
	/// An librarian class [General]. 
	/// </summary>
	
	public class General : BusinessBaseObject
	{
		#region Private Members

string key;
string flag;
string value;

		#endregion

		#region Public Properties
 
		/// <summary>
		/// Gets or sets row Key.  
		/// </summary>
		public string Key 
		{ 
		 get
			   {
				return key;
			   } 
		 set
			   { 
				key = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row Flag.  
		/// </summary>
		public string Flag 
		{ 
		 get
			   {
				return flag;
			   } 
		 set
			   { 
				flag = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row Value.  
		/// </summary>
		public string Value 
		{ 
		 get
			   {
				// The backing field is named value, which the setter keyword shadows, so this. is
				// required to reach the field.
				return this.value;
			   } 
		 set
			   { 
				// Without this. the assignment would write the setter parameter to itself and
				// leave the field unchanged.
				this.value = value;	
			   } 
		}

		#endregion

		#region Methods
	
		/// <summary>
		/// Returns true only for a non-null row whose table has at least one column; otherwise
		/// false. No column value is copied into Key, Flag or Value.
		/// </summary>
		public override bool MapData(DataRow row)
		{
			bool result = false;
			if (row != null && row.Table.Columns.Count > 0)
			{
				 result = true;
			}

			return result;
		}

		#endregion
	}
	#endregion
}
