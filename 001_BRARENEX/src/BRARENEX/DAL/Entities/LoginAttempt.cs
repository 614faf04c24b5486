#region using directives
using System;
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
#region LoginAttempt

	/// <summary>
	/// An librarian class [LoginAttempt]. 
	/// </summary>
	
	public class LoginAttempt : BusinessBaseObject
	{
		#region Private Members

int userId;
/// <summary>
/// A plain int with no upper bound or reset logic in this class. Any comparison against a limit
/// such as MaxFailedLoginAttempts happens elsewhere.
/// </summary>
int failedLoginAttempts;
int blockedForMinutes;
/// <summary>
/// DateTime is a value type, so this reads DateTime.MinValue until set, never null. Check for that
/// before using it as a real timestamp.
/// </summary>
DateTime firstFailedAttemptAt;
/// <summary>
/// All addresses are held in one string; no separator or format is enforced here.
/// </summary>
string ipAddresses;
string flag;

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
		/// Gets or sets row FailedLoginAttempts.  
		/// </summary>
		public int FailedLoginAttempts 
		{ 
		 get
			   {
				return failedLoginAttempts;
			   } 
		 set
			   { 
				failedLoginAttempts = value;	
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
		/// Gets or sets row FirstFailedAttemptAt.  
		/// </summary>
		public DateTime FirstFailedAttemptAt 
		{ 
		 get
			   {
				return firstFailedAttemptAt;
			   } 
		 set
			   { 
				firstFailedAttemptAt = value;	
			   } 
		}
 
		/// <summary>
		/// Gets or sets row IpAddresses.  
		/// </summary>
		public string IpAddresses 
		{ 
		 get
			   {
				return ipAddresses;
			   } 
		 set
			   { 
				ipAddresses = value;	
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
		/// Returns true only for a non-null row whose table has at least one column, else false. No
		/// field is copied from the row.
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
