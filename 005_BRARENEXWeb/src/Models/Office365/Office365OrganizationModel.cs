/*
 * Holds the data of one Office 365 organization for its add, edit and list views: contact and
 * address fields, the owner choice, usage totals, provisioning flags and tokens, and inputs for a
 * CSV or partner-centre import. Every classic property just reads and writes its own private
 * field, so any value comes from the caller, the model binder or JSON deserialization. RequiredIf
 * attributes make field groups mandatory by the posted MailServerType, and OwnerName by AddForMe.
 * Newtonsoft attributes keep the file upload, grid binder, save result and OrgId alias out of the
 * JSON, and drop ServerName when it is null. PopulateDropDown is meant to run before the form is
 * shown again, so that Regions is never null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Resource;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using System.Web;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Models.Office365
{
    public class Office365OrganizationModel : TemplateModel
    {
        #region Private Variables
        private CaptionDelegate _t;
        private int _organizationId;
        private List<string> _regions;
        private string _defaultDomain;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _firstName;
        private string _lastName;
        private string _emailAddress;
        private string _phoneNumber;
        private string _zipCode;
        private string _region;
        private string _country;
        private IList<ResourceModel> _resources;
        private IList<SubscriptionModel> _subscriptions;
        private string _state;
        private string _newState;
        private string _existingState;
        private string _isExisting;
        private int _serverRoleId;
        private string _systemName;
        private bool _isDisabled;
        private string _organizationMsolId;
        private int _totalMailDomains;
        private int _totalMailboxes;
        private int _totalOffice365Users;
        private int _totalSubscriptions;
        private string _serverName;
        private string _billingCycleType;
        private bool _agreementAccepted;
        private string m_msCustomerAgreementStatus;
        private string _mailServerType;
        private string _provider;
        private int _ownerId;
        private string _ownerName;
        private string _primaryDomainPrefix;
        private string _userName;
        private string _password;
        private bool _addForMe;
        private bool _showAgreementButton;
        private bool _showEnableProvisioningButton;
        private bool _isProvisioningEnabled;
        private List<int> _ownerIds;
        private List<string> _ownerNames;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its default, which is the state a binder starts from: AddForMe is
        /// false and the ids are 0.
        /// </summary>
        public Office365OrganizationModel()
        {
        }

        /// <summary>The add form of the signed-in user: the organization is added for that user unless an owner is named.</summary>
        public Office365OrganizationModel(UserDetailsModel user)
        {
            // A null user throws a NullReferenceException on the next line, after AddForMe has
            // already been set.
            AddForMe = true;
            // With AddForMe true, the RequiredIf on OwnerName does not fire, so the signed-in
            // user's id is the owner unless the form turns AddForMe off.
            OwnerId = user.UserId;
        }

        #endregion

        #region Public Properties
        private CaptionDelegate T
        {
            get { return _t; }
            set { _t = value; }
        }

        public int OrganizationId
        {
            get { return _organizationId; }
            set { this._organizationId = value; }
        }

        public List<string> Regions
        {
            get { return _regions; }
            set { _regions = value; }
        }


        /// <summary>
        /// Required only when MailServerType equals "office365". With that value, DefaultDomain,
        /// AddressLine1, FirstName, LastName, EmailAddress, PhoneNumber, ZipCode and SystemName
        /// must all be filled. With "office365noncsp", only PrimaryDomainPrefix, UserName and
        /// Password are required.
        /// </summary>
        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS1")]
        public string DefaultDomain
        {
            get { return _defaultDomain; }
            set { _defaultDomain = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS2")]
        public string AddressLine1
        {
            get { return _addressLine1; }
            set { _addressLine1 = value; }
        }
        /// <summary>
        /// Has no validation attribute, like City, Region and Country, so it may stay empty for
        /// either mail server type.
        /// </summary>
        public string AddressLine2
        {
            get { return _addressLine2; }
            set { _addressLine2 = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS4")]
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS5")]
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS6")]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }
        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS7")]
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS8")]
        public string ZipCode
        {
            get { return _zipCode; }
            set { _zipCode = value; }
        }

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public IList<ResourceModel> Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        public IList<SubscriptionModel> Subscriptions
        {
            get { return _subscriptions; }
            set { _subscriptions = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string NewState
        {
            get { return _newState; }
            set { _newState = value; }
        }

        public string ExistingState
        {
            get { return _existingState; }
            set { _existingState = value; }
        }

        public string IsExisting
        {
            get { return _isExisting; }
            set { _isExisting = value; }
        }

        public int ServerRoleId
        {
            get { return _serverRoleId; }
            set { _serverRoleId = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365", "add-office365org", "JS9")]
        public string SystemName
        {
            get { return _systemName; }
            set { _systemName = value; }
        }

        /// <summary>
        /// The value that the RequiredIf attributes in this class test against. A value other than
        /// "office365" or "office365noncsp" makes none of those fields required.
        /// </summary>
        public string MailServerType
        {
            get { return _mailServerType; }
            set { _mailServerType = value; }
        }

  

        public string Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public int OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        /// <summary>
        /// Required only when AddForMe is false. Because a bound model starts with AddForMe false,
        /// a post that omits AddForMe must name an owner.
        /// </summary>
        [RequiredIf("AddForMe", Operator.EqualTo, false, "add-registereddomain", "JS2")]
        public string OwnerName
        {
            get { return _ownerName; }
            set { _ownerName = value; }
        }

        /// <summary>
        /// Decides whether the organization goes to OwnerId or to a named owner. It is true only
        /// after the user constructor or when posted as true.
        /// </summary>
        public bool AddForMe
        {
            get { return _addForMe; }
            set { _addForMe = value; }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set { _isDisabled = value; }
        }

        public string OrganizationMSOLId
        {
            get { return _organizationMsolId; }
            set { _organizationMsolId = value; }
        }

        /// <summary>
        /// The four totals are stored as given. Nothing here derives them from Resources or
        /// Subscriptions or keeps them consistent with those lists.
        /// </summary>
        public int TotalMailDomains
        {
            get { return _totalMailDomains; }
            set { _totalMailDomains = value; }
        }

        public int TotalMailboxes
        {
            get { return _totalMailboxes; }
            set { _totalMailboxes = value; }
        }

        public int TotalOffice365Users
        {
            get { return _totalOffice365Users; }
            set { _totalOffice365Users = value; }
        }
        public int TotalSubscriptions
        {
            get { return _totalSubscriptions; }
            set { _totalSubscriptions = value; }
        }

        /// <summary>
        /// Left out of the serialized JSON when null, rather than written as a null member.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public string BillingCycleType
        {
            get { return _billingCycleType; }
            set { _billingCycleType = value; }
        }

        public bool AgreementAccepted
        {
            get { return _agreementAccepted; ; }
            set { _agreementAccepted = value; }
        }

        public string MsCustomerAgreementStatus
        {
            get { return m_msCustomerAgreementStatus; }
        }
        public List<int> OwnerIds
        {
            get { return _ownerIds; }
            set { _ownerIds = value; }
        }

        public List<string> OwnerNames
        {
            get { return _ownerNames; }
            set { _ownerNames = value; }
        }

        /// <summary>
        /// PrimaryDomainPrefix, UserName and Password form the group required only when
        /// MailServerType equals "office365noncsp".
        /// </summary>
        [RequiredIf("MailServerType", Operator.EqualTo, "office365noncsp", "add-office365org", "JS19")]
        public string PrimaryDomainPrefix
        {
            get { return _primaryDomainPrefix; }
            set { _primaryDomainPrefix = value; }
        }

        [RequiredIf("MailServerType", Operator.EqualTo, "office365noncsp", "add-office365org", "JS20")]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Makes MVC render this field with the "Password" editor template.
        /// </summary>
        [UIHint("Password")]
        [RequiredIf("MailServerType", Operator.EqualTo, "office365noncsp", "add-office365org", "JS21")]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// The three flags below are stored as given. No logic in this class sets them from
        /// AgreementAccepted or any other field.
        /// </summary>
        public bool ShowAgreementButton
        {
            get { return _showAgreementButton; }
            set { _showAgreementButton = value; }
        }

        public bool ShowEnableProvisioningButton
        {
            get { return _showEnableProvisioningButton; }
            set { _showEnableProvisioningButton = value; }
        }

        public bool IsProvisioningEnabled
        {
            get { return _isProvisioningEnabled; }
            set { _isProvisioningEnabled = value; }
        }

        /// <summary>The organization's id under the lists' name.</summary>
        [JsonIgnore]
        public int OrgId => OrganizationId;
        /// <summary>
        /// Kept out of JSON, as are CsvFile, SaveOrganizationResult and OrgId below, so serializing
        /// the model leaves out the grid binder, the upload stream, the save status and the
        /// duplicate id.
        /// </summary>
        [JsonIgnore]
        public KendoGridBinderModel<Office365OrganizationModel> KendoGridBinderModel { get; set; }
        public int DemoRole { get; set; }
        public string SharepointUrlSuffix { get; set; }
        public bool IsO365CSPProviderEnabled { get; set; }
        /// <summary>The CSV file of organizations to import, and the partner's sign-in the import takes.</summary>
        [JsonIgnore]
        public HttpPostedFileBase CsvFile { get; set; }
        public string O365AdminUser { get; set; }
        public string FullAccessToken { get; set; }
        public string ProvisioningAccessToken { get; set; }
        /// <summary>The partner-centre company to import; empty (as posted) adds the organization of the form.</summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string CsPartnerOrganizationCompanyName { get; set; } = string.Empty;
        /// <summary>
        /// Holds the outcome of a save so the view can show it. It is excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public StatusModel SaveOrganizationResult { get; set; }

        /// <summary>The form's choices shown again with its errors: the Office 365 regions of the choice.</summary>
        public void PopulateDropDown()
        {
            // Keeps an existing list untouched and only replaces null with an empty list, so the
            // view can enumerate Regions. Calling it again changes nothing.
            Regions = Regions ?? new List<string>();
        }
        #endregion
    }
}
