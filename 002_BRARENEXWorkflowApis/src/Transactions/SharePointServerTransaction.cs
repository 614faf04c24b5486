/*
 * Asks a SharePoint server's agent what it offers and maps the answers to list DTOs. Ask runs each
 * query, wraps the result with Ok, and turns any exception into a 502 failure carrying the
 * exception's message. The connectivity and web application queries open the endpoint by the IP in
 * the given settings and pass the credentials through Settings. The locale and template queries go
 * by server role through SharePointSiteTransaction.OnSharePoint, which throws on a failed agent
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePointServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>What a SharePoint server offers (web applications, locales, site templates), asked of its agent.</summary>
    public class SharePointServerTransaction : TransactionBase, ISharePointServerTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SharePointServerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The settings' ServerIp is sent as the agent's HostName, along with the user name and
        /// password as given.
        /// </summary>
        private static SharePointServerSettingsPDto Settings(SharePointSettingsDto settings) =>
            new SharePointServerSettingsPDto { HostName = settings.ServerIp, UserName = settings.UserName, Password = settings.Password };

        /// <summary>
        /// No lookup comes before the operation, so every failure, including a role with no server,
        /// comes back as a 502.
        /// </summary>
        private static T Ask<T>(T result, Func<T> operation) where T : StatusDto
        {
            try
            {
                return Ok(operation());
            }
            catch (Exception ex)
            {
                return Fail(result, HttpStatusCode.BadGateway, ex.Message);
            }
        }

        public StatusDto CheckSharePointServerConnectivity(SharePointSettingsDto sharePointSettingsDto) =>
            Ask(new StatusDto(), () =>
            {
                using (var sharePoint = Endpoints.GetSharePointServerEndpoint(sharePointSettingsDto.ServerIp))
                {
                    var status = sharePoint.CheckConnectivity(Settings(sharePointSettingsDto));
                    // A failed agent status is turned into an exception, so Ask reports it as a
                    // 502 with the errors joined by "; ".
                    return status.IsSucceed ? new StatusDto { Message = "SharePoint server reached" } : throw new InvalidOperationException(string.Join("; ", status.Errors));
                }
            });

        public SharePointWebApplicationListDto GetSharePointWebApplications(SharePointSettingsDto sharePointSettingsDto) =>
            Ask(new SharePointWebApplicationListDto(), () =>
            {
                using (var sharePoint = Endpoints.GetSharePointServerEndpoint(sharePointSettingsDto.ServerIp))
                {
                    // This path does not inspect the agent's status. A null WebApplications list
                    // becomes empty.
                    return new SharePointWebApplicationListDto { WebApplications = sharePoint.GetSharePointWebApplications(Settings(sharePointSettingsDto)).WebApplications ?? new List<string>() };
                }
            });

        /// <summary>
        /// Only the IP is filled in, so this overload sends the agent no user name or password.
        /// </summary>
        public SharePointWebApplicationListDto GetSharePointWebApplications(int serverRoleId) =>
            GetSharePointWebApplications(new SharePointSettingsDto { ServerIp = ServerIp(serverRoleId) });

        /// <summary>
        /// ServerIp is looked up once inside OnSharePoint and again for HostName. A null Locales
        /// list becomes empty.
        /// </summary>
        public SharePointLocaleListDto GetSharePointLocales(int serverRoleId) =>
            Ask(new SharePointLocaleListDto(), () => new SharePointLocaleListDto
            {
                Locales = (SharePointSiteTransaction.OnSharePoint(Endpoints, serverRoleId, sharePoint => sharePoint.GetSharePointLocales(new SharePointServerSettingsPDto { HostName = ServerIp(serverRoleId) })).Locales ?? new List<SharePointLocalePDto>())
                    .Select(x => new SharePointLocaleDto { LocaleId = x.LocaleId, Name = x.Name }).ToList()
            });

        /// <summary>
        /// Templates are asked for by LocaleId on the role's server. A null list becomes empty.
        /// </summary>
        public SharePointWebTemplateListDto GetSharePointWebTemplates(SharePointWebTemplateDto sharePointWebTemplateDto) =>
            Ask(new SharePointWebTemplateListDto(), () => new SharePointWebTemplateListDto
            {
                Templates = SharePointSiteTransaction.OnSharePoint(Endpoints, sharePointWebTemplateDto.ServerRoleId, sharePoint => sharePoint.GetSharePointWebTemplates(new SharePointLocalePDto { LocaleId = sharePointWebTemplateDto.LocaleId })).Templates ?? new List<string>()
            });
    }
}
