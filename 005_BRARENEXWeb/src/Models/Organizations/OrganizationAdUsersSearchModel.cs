/*
 * Holds organization, server role, directory trust, SharePoint site, organization name and email
 * values on top of PaginationModel's paging state. Each property passes straight through to its
 * own private field, so the integer values start at 0 and the strings at null until something sets
 * them.
 */
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Extensions;
using BRARENEX.Common.Helpers;
using NLog;
using BRARENEX.Web.Models.Shared;

using BRARENEX.Common.Caching;

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationAdUsersSearchModel : PaginationModel
    {
		private int _ServerRoleId;
		private int _OrganizationId;
		private int _ActiveDirectoryTrustId;
		private string _OrganizationName;
		private string _EmailAddress;
		private int _SharePointSiteId;

		public int ServerRoleId {
			get {
				return _ServerRoleId;
			}

			set {
				_ServerRoleId = value;
			}
		}

		public int OrganizationId {
			get {
				return _OrganizationId;;
			}

			set {
				_OrganizationId = value;
			}
		}

		public int ActiveDirectoryTrustId {
			get {
				return _ActiveDirectoryTrustId;;
			}

			set {
				_ActiveDirectoryTrustId = value;
			}
		}

		public string OrganizationName {
			get {
				return _OrganizationName;
			}

			set {
				_OrganizationName = value;
			}
		}

		public string EmailAddress {
			get {
				return _EmailAddress;;
			}

			set {
				_EmailAddress = value;
			}
		}

		public int SharePointSiteId {
			get {
				return _SharePointSiteId;;
			}

			set {
				_SharePointSiteId = value;
			}
		}

		/// <summary>
		/// The empty constructor assigns nothing, so a new instance keeps those defaults and any
		/// value a query relies on has to be set afterwards.
		/// </summary>
		public OrganizationAdUsersSearchModel() {
		
		}
	}
}
