/*
 * Holds the values for a paged organization query on top of PaginationModel: owner, organization
 * and server role ids, a boolean switch, and strings for system, owner, role, server and domain
 * names, mail server type and a flag. Every property except FilterId passes straight through to
 * its own private field, so integers start at 0, strings at null and DirectOrganizations at false.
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
    public class OrganizationSearchModel: PaginationModel
    {
		private int _OwnerId;
		private string _SystemName;
		private string _OwnerName;
		private string _MailServerType;
		private int _ServerRoleId;
		private string _Flag;
		private int _OrganizationId;
		private string _RoleName;
		private string _ServerName;
		private string _DefaultDomain;
		/// <summary>
		/// Unlike the other values this is a bool, so an unset value cannot be told apart from an
		/// explicit false.
		/// </summary>
		private bool _DirectOrganizations;

		public int OwnerId {
			get {
				return _OwnerId;
			}

			set {
				_OwnerId = value;
			}
		}

		public string SystemName {
			get {
				return _SystemName;;
			}

			set {
				_SystemName = value;
			}
		}

		public string OwnerName {
			get {
				return _OwnerName;;
			}

			set {
				_OwnerName = value;
			}
		}

		public string MailServerType {
			get {
				return _MailServerType;;
			}

			set {
				_MailServerType = value;
			}
		}

		public int ServerRoleId {
			get {
				return _ServerRoleId;;
			}

			set {
				_ServerRoleId = value;
			}
		}

		public string Flag {
			get {
				return _Flag;;
			}

			set {
				_Flag = value;
			}
		}

		public int OrganizationId {
			get {
				return _OrganizationId;
			}

			set {
				_OrganizationId = value;
			}
		}

		public string RoleName {
			get {
				return _RoleName;;
			}

			set {
				_RoleName = value;
			}
		}

		public string ServerName {
			get {
				return _ServerName;;
			}

			set {
				_ServerName = value;
			}
		}

		public string DefaultDomain {
			get {
				return _DefaultDomain;;
			}

			set {
				_DefaultDomain = value;
			}
		}

		public bool DirectOrganizations {
			get {
				return _DirectOrganizations;;
			}

			set {
				_DirectOrganizations = value;
			}
		}

		/// <summary>Which organizations a report page lists.</summary>
		public int FilterId { get; set; }

		/// <summary>
		/// The empty constructor leaves FilterId and every backing field at its default, so callers
		/// must set whichever values a query needs.
		/// </summary>
		public OrganizationSearchModel() {
		
		}
	}
}
