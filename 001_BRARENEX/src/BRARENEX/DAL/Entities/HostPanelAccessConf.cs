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
#region HostPanelAccessConf

	/// <summary>
	/// An librarian class [HostPanelAccessConf]. 
	/// </summary>
	
	public class HostPanelAccessConf : BusinessBaseObject
	{
		#region Private Members

/// <summary>
/// All three limits are plain ints that default to 0 and accept any value, including negatives. No
/// range is enforced here.
/// </summary>
int maxFailedLoginAttempts;
int blockedForMinutes;
int unblockAfterMinutes;
/// <summary>
/// Flag is a free string with no checked set of values.
/// </summary>
string flag;

		#endregion

		#region Public Properties
 
		/// <summary>
		/// Gets or sets row MaxFailedLoginAttempts.  
		/// </summary>
		public int MaxFailedLoginAttempts 
		{ 
		 get
			   {
				return maxFailedLoginAttempts;
			   } 
		 set
			   { 
				maxFailedLoginAttempts = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row BlockedForMinutes.  
		/// </summary>
		public int BlockedForMinutes 
		{ 
		 get
			   {
				return blockedForMinutes;
			   } 
		 set
			   { 
				blockedForMinutes = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row UnblockAfterMinutes.  
		/// </summary>
		public int UnblockAfterMinutes 
		{ 
		 get
			   {
				return unblockAfterMinutes;
			   } 
		 set
			   { 
				unblockAfterMinutes = value;	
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

		#endregion

		#region Methods
	
		/// <summary>
		/// Returns true only for a non-null row whose table has at least one column, and false for
		/// a null row. The limits below stay at their prior values.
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
