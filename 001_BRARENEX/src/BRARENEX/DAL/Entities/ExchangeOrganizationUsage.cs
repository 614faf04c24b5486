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
#region ExchangeOrganizationUsage

	/// <summary>
	/// An librarian class [ExchangeOrganizationUsage]. 
	/// </summary>
	
	public class ExchangeOrganizationUsage : BusinessBaseObject
	{
		#region Private Members

int userId;
int organizationId;
/// <summary>
/// Kept under the name CResourceId as it stands; its value is passed through unchanged by the
/// property below.
/// </summary>
int cResourceId;
string resourceName;
int quantity;
/// <summary>
/// Defaults to false until set, so an unset entity reads as not composite.
/// </summary>
bool isComposite;

		#endregion

		#region Public Properties
 
		/// <summary>
		/// Gets or sets row UserId.  
		/// </summary>
		public int UserId 
		{ 
		 get
			   {
				return userId;
			   } 
		 set
			   { 
				userId = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row OrganizationId.  
		/// </summary>
		public int OrganizationId 
		{ 
		 get
			   {
				return organizationId;
			   } 
		 set
			   { 
				organizationId = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row CResourceId.  
		/// </summary>
		public int CResourceId 
		{ 
		 get
			   {
				return cResourceId;
			   } 
		 set
			   { 
				cResourceId = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row ResourceName.  
		/// </summary>
		public string ResourceName 
		{ 
		 get
			   {
				return resourceName;
			   } 
		 set
			   { 
				resourceName = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row Quantity.  
		/// </summary>
		public int Quantity 
		{ 
		 get
			   {
				return quantity;
			   } 
		 set
			   { 
				quantity = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row IsComposite.  
		/// </summary>
		public bool IsComposite 
		{ 
		 get
			   {
				return isComposite;
			   } 
		 set
			   { 
				isComposite = value;	
			   } 
		}

		#endregion

		#region Methods
	
		/// <summary>
		/// Returns true only when the row is not null and its table has at least one column. A null
		/// row or a row from a column-less table gives false. No property is read from the row
		/// here.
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
