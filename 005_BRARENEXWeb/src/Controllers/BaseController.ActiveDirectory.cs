using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using AutoMapper;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The members the Active Directory pages call as inherited: the signed-in user, the model
    /// mapper and the messages a page shows.
    /// </summary>
    public abstract partial class BaseController
    {
        /// <summary>Maps the pages' models onto each other by their members' names.</summary>
        protected static readonly IMapper Mapper = new MapperConfiguration(cfg =>
        {
            cfg.CreateMissingTypeMaps = true;
            cfg.ValidateInlineMaps = false;
            // A group's members get their own map: else a map made first to its base (an object's groups) is taken for it.
            cfg.CreateMap<Models.Organizations.AdObjectModel, Models.ActiveDirectory.ActiveDirectoryGroupMembersModel>();
        }).CreateMapper();

        /// <summary>The signed-in user: an administrator is of the user type "admn"; the product tells an Exchange panel.</summary>
        protected IdentityModel Identity => new IdentityModel
        {
            UserId = CurrentUserId,
            OrgId = CurrentOrgId,
            ADUserName = UserName,
            IsSuperAdmin = Convert.ToString(Session?[SessionKey.UserTypeKey]) == UserTypeKey.Administrator,
            IsExchangeServer = (ConfigurationManager.AppSettings["Product"] ?? string.Empty).StartsWith(ProductType.Exchange, StringComparison.Ordinal),
            IsExchangeServer2007 = ConfigurationManager.AppSettings["ExchangeVersion"] == "2007"
        };

        /// <summary>The message the next page shows, as failed for an error.</summary>
        protected void SetAlert(AlertType type, string message)
        {
            Notify(message, type == AlertType.Error);
        }

        /// <summary>The message the next page shows as done.</summary>
        protected void SetMessageForDisplay(string message)
        {
            SetConfirmationMessage(message);
        }

        /// <summary>Forgets the dialog the previous page left open.</summary>
        protected void DismissModalHelper()
        {
            TempData.Remove("DismissModal");
        }

        /// <summary>
        /// The pickers of the organization forms: Skype pool addresses (web and internal), conflict
        /// resolutions and application hosts, which the API keeps none of; the organizations
        /// ("Top" first) and the directory trusts.
        /// </summary>
        protected (List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>,
            List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>, List<AyncComboboxDataOptionModel>) CreateSelectList(int organizationId = 0)
        {
            var organizations = new List<AyncComboboxDataOptionModel> { new AyncComboboxDataOptionModel("0", "Top") };
            organizations.AddRange(new OrganizationServiceClient().GetOrganizationTreeList(organizationId).TreeItems
                .Select(o => new AyncComboboxDataOptionModel(o.OrgId.ToString(), o.OrgTitle) { selected = o.OrgId == organizationId }));
            var trusts = new ActiveDirectoryServiceClient().GetActiveDirectoryTrustUpdate(organizationId, organizationId, string.Empty).ADTrustList
                .Select(t => new AyncComboboxDataOptionModel(t.ADTrustId.ToString(), t.TrustDomainName)).ToList();
            var none = new List<AyncComboboxDataOptionModel>();
            return (none, none, none, none, organizations, none, none, trusts);
        }

        /// <summary>The caption of a resource name (a missing caption shows its name).</summary>
        protected string Translate(string name)
        {
            return Localizer.Make("resources")(name);
        }
    }
}
