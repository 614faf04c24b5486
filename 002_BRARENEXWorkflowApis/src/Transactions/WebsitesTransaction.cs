using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The websites of the panel (Website rows), each hosted on the web server its role runs on;
    /// the work on that server goes through its agent (IWebServerEndpoint).
    /// </summary>
    public partial class WebsitesTransaction : HostingTransactionBase, IWebsitesTransaction
    {
        public WebsitesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public WebsiteDto GetWebsiteDetails(int websiteId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var website = new UnitOfWork().Repository<Website>().FirstOrDefault(x => x.Id == websiteId);
                scope.Complete();
                return website == null ? null : Status(ToDto(website), HttpStatusCode.OK, null);
            }
        }

        public Website GetEntityById(int websiteId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var website = new UnitOfWork().Repository<Website>().FirstOrDefault(x => x.Id == websiteId);
                scope.Complete();
                return website;
            }
        }

        internal static WebsiteDto ToDto(Website x)
        {
            var bindings = new UnitOfWork().Repository<ParkedDomain>().Where(b => b.WebsiteId == x.Id && b.IsHostHeader).ToList();
            return new WebsiteDto
            {
                WebsiteId = x.Id, DisplayName = x.DisplayName, DomainName = x.DomainName, OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId),
                ServerId = x.ServerId.ToString(), ServerName = ServerName(x.ServerId), ServerRoleId = x.ServerRoleId, IpAddress = x.IpAddress, Path = x.Path,
                SystemUserName = x.SystemUserName, SysUserPassword = x.SysUserPassword, State = x.State, StatusId = x.StatusId, CreatedDate = x.CreatedDate,
                Notes = x.Notes, WebsiteTagId = x.WebsiteTagId, SetupCompleted = x.StatusId != (int)BRARENEX.Workflow.Constants.WebsiteStatus.NotImported,
                HostHeaders = bindings.Select(b => new Models.WebsiteDns.HostHeaderDto { HostHeaderId = b.Id, WebsiteId = b.WebsiteId, HostHeaderName = b.Name }).ToList(),
                FtpUsers = new UnitOfWork().Repository<FtpUser>().Where(f => f.WebsiteId == x.Id).Select(f => f.UserName).ToList()
            };
        }
    }
}
