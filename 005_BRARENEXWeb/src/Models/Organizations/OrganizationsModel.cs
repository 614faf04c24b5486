/*
 * Models a paged organization listing and the organizations in it. OrganizationsModel extends
 * PaginationModel with a list of OrganizationModel items, a separately set record total and a flat
 * set of per-row fields. OrganizationModel stores one organization's settings, mostly through
 * private backing fields, plus alias properties that share those fields. Its DisplayProviders
 * getter combines ProfileEmail with the ProfileSettingModel entries to build an HTML list
 * fragment, so those values must be filled before it is read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Extensions;
using BRARENEX.Common.Helpers;
using NLog;
using BRARENEX.Web.Models.Shared;

using BRARENEX.Common.Caching;
using Newtonsoft.Json;

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationsModel : PaginationModel
    {
		/// <summary>
		/// Stays null until assigned, because the constructor does not create a list.
		/// </summary>
		private IList<OrganizationModel> _Organizations;
		private bool _IsAssignProfileTemplate;
		private int _TotalRecords;

		public OrganizationsModel() {
		
		}

		public IList<OrganizationModel> Organizations {
			get {
				return _Organizations;
			}

			set {
				_Organizations = value;
			}
		}

		public bool IsAssignProfileTemplate {
			get {
				return _IsAssignProfileTemplate;
			}

			set {
				_IsAssignProfileTemplate = value;
			}
		}

		/// <summary>
		/// Set independently of Organizations; nothing here keeps it equal to that list's count.
		/// </summary>
		public int TotalRecords {
			get {
				return _TotalRecords;;
			}

			set {
				_TotalRecords = value;
			}
		}

		// A row of the Active Directory organizations and sub-OUs lists
		public int OrgId { get; set; }
		public int ParentId { get; set; }
		public int OrgRoleId { get; set; }
		public string OrganizationTitle { get; set; }
		public string OrganizationWebTitle { get; set; }
		public string DomainName { get; set; }
		public string WebDomainName { get; set; }
		public string ActiveDirectoryServer { get; set; }
		public string ActiveDirectoryWebServer { get; set; }
		public string AutoDiscoverServer { get; set; }
		public string Role { get; set; }
		/// <summary>
		/// A string rather than a bool, unlike the Has flags below, which all default to false.
		/// </summary>
		public string HasChildren { get; set; }
		public string CompanyName { get; set; }
		public bool HasOuLimitation { get; set; }
		public bool HasStorageLimitation { get; set; }
		public bool HasCalendarSharingPolicy { get; set; }
		public bool IsCurrentOrgAdded { get; set; }
		public bool ModernAuthentication { get; set; }
		public bool IsDomainExists { get; set; }
		public string ParentState { get; set; }
	}
}

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationModel: TemplateModel
    {
		/// <summary>The directory name of the organization's group, as the users pages name it.</summary>
		public string DistinguishedName { get; set; }

		/// <summary>The organization's profile settings that DisplayProviders lists.</summary>
		public List<ProfileSettingModel> ProfileDatabases { get; set; } = new List<ProfileSettingModel>();
		public string ProfileEmail { get; set; }
		/// <summary>
		/// These three start as new instances whose Checked and Selected are null, so
		/// DisplayProviders can read their flags without null checks.
		/// </summary>
		public ProfileSettingModel Email { get; set; } = new ProfileSettingModel();
		public ProfileSettingModel Address { get; set; } = new ProfileSettingModel();
		public ProfileSettingModel Exchange { get; set; } = new ProfileSettingModel();

		private int _OrganizationId;
		private string _SystemName;
		private string _MailboxDatabaseName;
		private int _OwnerId;
		private string _OwnerName;
		private int _ServerRoleId;
		private string _MailServerType;
		private string _OWAAccess;
		private int _TotalMailDomains;
		private int _TotalMailboxes;
		private string _ServerName;
		private string _OUPath;
		private string _ProfileDefaults;
		private bool _ShowListObjectButton;

		public int OrganizationId {
			get {
				return _OrganizationId;;
			}

			set {
				_OrganizationId = value;
			}
		}


		public string SystemName {
			get {
				return _SystemName;
			}

			set {
				_SystemName = value;
			}
		}

		public string MailboxDatabaseName {
			get {
				return _MailboxDatabaseName;
			}

			set {
				_MailboxDatabaseName = value;
			}
		}

		public int OwnerId {
			get {
				return _OwnerId;
			}

			set {
				_OwnerId = value;
			}
		}

		/// <summary>
		/// Concatenates list items in a fixed order: Databases, Email, Mailboxes, Mailboxes Usage
		/// Location. Each item is added at most once.
		/// </summary>
		public string DisplayProviders {
			get {
				var result = "";

				// Any number of entries with Value "-1" still adds only one Databases item.
				if (ProfileDatabases.Where(x=>x.Value == "-1").Any()) {
					result += "<li class=\"list-group-item\">Databases</li>";
				}

				// Comparing the nullable flags with == true treats null as unset, and this item
				// needs the Active_Directory_Users_and_Contacts profile exactly.
				if (ProfileEmail == "Active_Directory_Users_and_Contacts" && (Email.Checked == true || Email.Selected == true)) {
					result += "<li class=\"list-group-item\">Email</li>";
				}

				// For ProfileEmail "Office_365" with only Email.Checked true, this item is added,
				// while the Email item above is not; Exchange is null, so the usage item below is
				// skipped too, and the result is the single Mailboxes item.
				if (
					new[] { "Active_Directory_Users_and_Contacts", "Office_365" } .Contains(ProfileEmail)
                    && (Address.Checked == true || Address.Selected == true
					|| Exchange.Checked == true || Exchange.Selected == true
					|| (ProfileEmail == "Office_365" && (Email.Checked == true || Email.Selected == true))
					)) {
					result += "<li class=\"list-group-item\">Mailboxes</li>";
				}

				// With "Office_365" and Exchange.Selected true, both this item and the Mailboxes
				// item above appear, Mailboxes first.
				if (ProfileEmail == "Office_365" && (Exchange.Checked == true || Exchange.Selected == true)) {
					result += "<li class=\"list-group-item\">Mailboxes Usage Location</li>";
				}

				// Returns an empty string when nothing matches, for example when ProfileEmail is
				// null and no database has Value "-1".
				return result;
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

		public int ServerRoleId {
			get {
				return _ServerRoleId;
			}

			set {
				_ServerRoleId = value;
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

		public string OWAAccess {
			get {
				return _OWAAccess;;
			}

			set {
				_OWAAccess = value;
			}
		}

		public int TotalMailDomains {
			get {
				return _TotalMailDomains;
			}

			set {
				_TotalMailDomains = value;
			}
		}

		public int TotalMailboxes {
			get {
				return _TotalMailboxes;;
			}

			set {
				_TotalMailboxes = value;
			}
		}

		/// <summary>
		/// Newtonsoft.Json leaves this property out of the output when it is null.
		/// </summary>
		[JsonProperty(NullValueHandling= NullValueHandling.Ignore)]
		public string ServerName {
			get {
				return _ServerName;
			}

			set {
				_ServerName = value;
			}
		}

		public string OUPath {
			get {
				return _OUPath;
			}

			set {
				_OUPath = value;
			}
		}

		public string ProfileDefaults {
			get {
				return _ProfileDefaults;;
			}

			set {
				_ProfileDefaults = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [show list object button].
		/// </summary>
		/// <value><c>true</c> if [show list object button]; otherwise, <c>false</c>.</value>
		public bool ShowListObjectButton {
			get {
				return _ShowListObjectButton;;
			}

			set {
				_ShowListObjectButton = value;
			}
		}
		/// <summary>The organization under the names the report pages use.</summary>
		public int UserKey { get { return OwnerId; } set { OwnerId = value; } }
		/// <summary>
		/// Each alias reads and writes the same backing field as its target, so setting
		/// OrganizationKey to 5 makes OrganizationId return 5.
		/// </summary>
		public int OrganizationKey { get { return OrganizationId; } set { OrganizationId = value; } }
		public string Name { get { return SystemName; } set { SystemName = value; } }
		/// <summary>
		/// Newtonsoft.Json writes and reads this property under the name DefaultDomain.
		/// </summary>
		[JsonProperty("DefaultDomain")]
		public string OrganizationDomain { get; set; }
		public string ServerKeys { get; set; }

		public OrganizationModel() {
		
		}
    }

    /// <summary>One setting of an organization's profile.</summary>
    public class ProfileSettingModel
    {
        public string Value { get; set; }
        /// <summary>
        /// Null counts as neither checked nor selected wherever DisplayProviders tests these flags.
        /// </summary>
        public bool? Checked { get; set; }
        public bool? Selected { get; set; }
    }
}
