using System.Collections.Generic;

// The data contracts of the older service references that the users pages name; here they carry
// what the API's panel-users, billing-profile, organization and directory routes answer.
namespace BRARENEX.Servers.ServiceContracts.Core
{
    /// <summary>The outcome of a call: ErrorCode 0 done, -1 refused (no right), else the API's status code and its message.</summary>
    public class EntityDirectoryModel
    {
        public int ErrorCode { get; set; }
        public string Value { get; set; }
        public string Message { get { return Value; } set { Value = value; } }
        public object LType { get; set; }
        public bool Exist { get; set; }
    }

    /// <summary>An outcome that carries the item the call answered.</summary>
    public class EntityDirectoryModel<T> : EntityDirectoryModel
    {
        public new T LType { get { return (T)base.LType; } set { base.LType = value; } }
    }
}

namespace BRARENEX.Servers.ServiceContracts.SecurityServiceReference
{
    public class CustomerModel : BRARENEX.Web.Models.User.UserModel { }
    public class CustomerShortModel : BRARENEX.Web.Models.User.UserShortModel { }
    public class CustomerProfileModel : BRARENEX.Web.Models.User.UserProfileModel { }
    public class CustomerDetailsModel : BRARENEX.Web.Models.User.UserDetailsModel { }
    public class CustomerFamilyTreeModel : BRARENEX.Web.Models.User.CustomerFamilyTreeModel { }
    public class BillingProfileModel : BRARENEX.Web.Models.User.BillingProfileModel { }
    public class StateModel : BRARENEX.Web.Models.Setting.StateModel { }
}

namespace BRARENEX.Servers.ServiceContracts.CustomerServiceReference
{
    public class BillingProfileModel : BRARENEX.Web.Models.User.BillingProfileModel { }
}

namespace BRARENEX.Servers.ServiceContracts.SettingsServiceReference
{
    public class StateModel : BRARENEX.Web.Models.Setting.StateModel { }
}

namespace BRARENEX.Servers.ServiceContracts.ReportServiceReference
{
    public class ResourceModel : BRARENEX.Web.Models.Reports.ResourceModel { }
}

namespace BRARENEX.Servers.ServiceContracts.CoreServiceReference
{
    public class MailModel : BRARENEX.Web.Models.Common.MailModel { }
}

namespace BRARENEX.Servers.ServiceContracts.UserServiceReference
{
    public class OrganizationModel : BRARENEX.Web.Models.Organizations.OrganizationModel { }
    public class OrganizationObjectModel : BRARENEX.Web.Models.Organizations.AdObjectModel { }
    public class UserOrganizationModel : BRARENEX.Web.Models.Organizations.UserOrganizationsModel { }
    public class BillingFilterReportModel : BRARENEX.Web.Models.Reports.BillingFilterReportModel { }
}

namespace BRARENEX.Servers.ServiceContracts.ActiveDirectoryService
{
    public class OrganizationObjectModel : BRARENEX.Web.Models.Organizations.AdObjectModel
    {
        public string Name { get; set; }
    }
}
