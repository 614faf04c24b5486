/*
 * Declares the contract for SharePoint Online site collections, web templates, tenant details and
 * site roles. It also has members for archiving mailboxes, ActiveSync policies and customer
 * notification settings, and these take plain arguments rather than a single DTO.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePoint;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365SharePointSiteTransaction
    {
        O365SharePointSiteListDto GetAllOffice365SharePointSites(O365SharePointSiteSearchDto searchDetails);
        O365SharePointSiteDto AddOffice365SharePointSite(O365SharePointSiteDto sharePointSiteDto);
        O365SharePointOnlineWebTemplateListDto GetOffice365WebTemplates(O365SharePointGetWebTemplateDto webTemplateDto);
        SharePointSiteDto GetOffice365SharePointSiteDetails(int sharePointSiteId);
        /// <summary>
        /// Deletion takes an O365SharePointSiteDeleteDto, and the details read returns a
        /// SharePointSiteDto, while listing, creation and GetById use O365SharePointSiteDto.
        /// </summary>
        StatusDto DeleteOffice365SharePointSite(O365SharePointSiteDeleteDto sharePointSiteDelete);
        O365SharePointOnlineTenantDetailsDto GetSharePointTenantDetails(int organizationId);

        SharePointRoleListDto GetOffice365SharePointSiteRoles(GetO365SharePointSiteRolesDto siteRolesDto);

        // As O365OrganizationsController and Office365SharePointGroupController call them
        O365SharePointSiteDto GetById(int siteId);
        /// <summary>
        /// Every field is a separate argument here, with status as an int, instead of the
        /// O365SharePointSiteDto that AddOffice365SharePointSite takes.
        /// </summary>
        O365SharePointSiteDto AddSharePointSiteCollection(int organizationId, string systemName, string urlTemplate, string title, string description, string externalOrganizationId, int status);
        ExchangePfMailboxesDto GetAllExchangeOnlineArchivingMailBoxes(int organizationId);
        /// <summary>
        /// Unlike GetOffice365WebTemplates, this template read takes the organization id as well as
        /// the O365SharePointGetWebTemplateDto.
        /// </summary>
        O365SharePointOnlineWebTemplateListDto GetMicrosoftO365SharePointWebTemplate(int organizationId, O365SharePointGetWebTemplateDto webTemplateDto);
        ActiveSyncPoliciesDto GetSpecificActiveSyncPolicies(string instanceUrl, string microsoftOnlineServicesId, int apiUserId, int organizationId);
        /// <summary>
        /// The notification settings read and save both take a section string, and both work with
        /// ConfigurationItemInputDto lists.
        /// </summary>
        List<ConfigurationItemInputDto> IsMicrosoftO365CustomerNotificationSettings(string alertDurationSetting, string section);
        StatusDto SaveMicrosoftO365OrCloudServicesCustomerNotificationSettings(List<ConfigurationItemInputDto> items, string section);
    }
}
