/*
 * Keeps per-server and per-user assignment settings and a few related lookups. Dedicated-server
 * assignments are replaced wholesale: both Save entry points build the new rows from the DTO and
 * pass them, with a matching predicate, to Save. Save deletes every row the predicate matches and
 * inserts the new list in one scope. Load balancer settings hold one row per user, which is
 * upserted and then re-read so the caller sees the stored server names. The Office 365 region
 * wraps an offer catalogue and the organizations of that type, and the configuration lookup falls
 * back from a stored setting to the application's appSettings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Web.Models.CustomerSettings;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Which users a server is dedicated to (DedicatedServerSetting rows) and each user's load
    /// balancer servers (LoadBalancerSetting rows).
    /// </summary>
    public partial class CustomerSettingTransaction : TransactionBase, ICustomerSettingTransaction
    {
        public CustomerSettingTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The server's users become the AssignedUsers listed.</summary>
        public DedicatedServerSettingDto SaveDedicatedServerSettingByServer(DedicatedServerSettingsDto dedicatedServerSetting)
        {
            // A null AssignedUsers list counts as empty, which clears every user of the server.
            // Each listed entry keeps its own UserId and IsShared, while ServerId comes from the
            // outer DTO.
            return Save(x => x.ServerId == dedicatedServerSetting.ServerId,
                (dedicatedServerSetting.AssignedUsers ?? new List<DedicatedServerSettingDto>()).Select(x => new DedicatedServerSetting { ServerId = dedicatedServerSetting.ServerId, UserId = x.UserId, IsShared = x.IsShared }));
        }

        /// <summary>The user's servers become the AssignedServers listed.</summary>
        public DedicatedServerSettingDto SaveDedicatedServerSettingByUser(DedicatedServerSettingsDto dedicatedServerSetting)
        {
            // This mirrors the server case: the user's rows are replaced, with ServerId and
            // IsShared taken from each listed entry and UserId from the outer DTO.
            return Save(x => x.UserId == dedicatedServerSetting.UserId,
                (dedicatedServerSetting.AssignedServers ?? new List<DedicatedServerSettingDto>()).Select(x => new DedicatedServerSetting { ServerId = x.ServerId, UserId = dedicatedServerSetting.UserId, IsShared = x.IsShared }));
        }

        public DedicatedServerSettingDto SaveDedicatedServerSettingByServer(int serverId, DedicatedServerSettingsDto dedicatedServerSetting)
        {
            // The route id overrides whatever ServerId the body carried before the save runs.
            dedicatedServerSetting.ServerId = serverId;
            return SaveDedicatedServerSettingByServer(dedicatedServerSetting);
        }

        public DedicatedServerSettingDto SaveDedicatedServerSettingByUser(int userId, DedicatedServerSettingsDto dedicatedServerSetting)
        {
            dedicatedServerSetting.UserId = userId;
            return SaveDedicatedServerSettingByUser(dedicatedServerSetting);
        }

        public DedicatedServerSettingsDto GetDedicatedServerSettingsByServer(int serverId)
        {
            // Only ServerId is set, so UserId stays 0 and the shared query also matches rows whose
            // UserId is 0.
            return GetAllDedicatedServerSettings(new DedicatedServerSettingsDto { ServerId = serverId });
        }

        public DedicatedServerSettingsDto GetDedicatedServerSettingsByUser(int userId)
        {
            // Likewise ServerId stays 0 here, so rows with ServerId 0 are also matched.
            return GetAllDedicatedServerSettings(new DedicatedServerSettingsDto { UserId = userId });
        }

        DedicatedServerSettingDto Save(System.Linq.Expressions.Expression<System.Func<DedicatedServerSetting, bool>> current, IEnumerable<DedicatedServerSetting> rows)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<DedicatedServerSetting>();
                // Deleting before adding inside one scope makes the stored set equal the new list;
                // rows outside the predicate, such as other servers' assignments, are untouched.
                settings.Where(current).Delete();
                foreach (var row in rows)
                {
                    settings.Add(row);
                }
                scope.Complete();
                // The reply carries only the OK code and Success; the saved rows are not returned.
                return new DedicatedServerSettingDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        /// <summary>The servers of the user (UserId) and the users of the server (ServerId).</summary>
        public DedicatedServerSettingsDto GetAllDedicatedServerSettings(DedicatedServerSettingsDto dedicatedServerSettings)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Servers and users are loaded whole, once, so the name lookups in toDto run in
                // memory instead of one query per row.
                var servers = uow.Repository<Server>().ToList();
                var users = uow.Repository<User>().Select(x => new { x.Id, x.UserName }).ToList();
                // One query fetches both sides, and the two lists below then split it in memory.
                var settings = uow.Repository<DedicatedServerSetting>().Where(x => x.UserId == dedicatedServerSettings.UserId || x.ServerId == dedicatedServerSettings.ServerId).ToList();
                // A server or user id with no match gets a null name rather than failing.
                System.Func<DedicatedServerSetting, DedicatedServerSettingDto> toDto = x => new DedicatedServerSettingDto
                {
                    ServerId = x.ServerId, ServerName = servers.FirstOrDefault(s => s.Id == x.ServerId)?.Name,
                    UserId = x.UserId, Username = users.FirstOrDefault(u => u.Id == x.UserId)?.UserName, IsShared = x.IsShared
                };
                var result = new DedicatedServerSettingsDto
                {
                    UserId = dedicatedServerSettings.UserId,
                    ServerId = dedicatedServerSettings.ServerId,
                    AssignedServers = settings.Where(x => x.UserId == dedicatedServerSettings.UserId).Select(toDto).ToList(),
                    AssignedUsers = settings.Where(x => x.ServerId == dedicatedServerSettings.ServerId).Select(toDto).ToList(),
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
                // A row that matches both the user and the server lands in both lists and is
                // counted twice; for example user 3, server 7 and a row (3, 7) give a total of 2.
                result.TotalRecords = result.AssignedServers.Count + result.AssignedUsers.Count;
                scope.Complete();
                return result;
            }
        }

        public LoadBalancerSettingDto SaveLoadBalancerSetting(LoadBalancerSettingDto loadBalancerSetting)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<LoadBalancerSetting>();
                // At most one row per user is used: the first match is updated, or a new row is
                // added when none exists.
                var row = settings.FirstOrDefault(x => x.UserId == loadBalancerSetting.UserId);
                if (row == null)
                {
                    settings.Add(new LoadBalancerSetting { UserId = loadBalancerSetting.UserId, UserLBSId = loadBalancerSetting.UserLBSId, DefaultLBSId = loadBalancerSetting.DefaultLBSId });
                }
                else
                {
                    row.UserLBSId = loadBalancerSetting.UserLBSId;
                    row.DefaultLBSId = loadBalancerSetting.DefaultLBSId;
                    settings.Update(row);
                }
                scope.Complete();
            }
            // The read-back happens after the scope closes, so it sees the saved values and
            // resolves both server names.
            return GetLoadBalancerSettings(loadBalancerSetting.UserId);
        }

        public LoadBalancerSettingDto GetLoadBalancerSettings(int userId)
        {
            var uow = new UnitOfWork();
            var row = uow.Repository<LoadBalancerSetting>().FirstOrDefault(x => x.UserId == userId);
            if (row == null)
            {
                // A missing setting comes back as a DTO with a NotFound code and Success left
                // unset, not as null.
                return new LoadBalancerSettingDto { UserId = userId, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "no load balancer setting" };
            }
            return new LoadBalancerSettingDto
            {
                UserId = userId, UserLBSId = row.UserLBSId, DefaultLBSId = row.DefaultLBSId,
                UserLBSName = uow.Repository<Server>().Where(x => x.Id == row.UserLBSId).Select(x => x.Name).FirstOrDefault(),
                DefaultLBSName = uow.Repository<Server>().Where(x => x.Id == row.DefaultLBSId).Select(x => x.Name).FirstOrDefault(),
                Code = ((int)HttpStatusCode.OK).ToString(), Success = true
            };
        }

        /// <summary>The certificates (Ssl rows) of the server roles given.</summary>
        public IEnumerable<Models.Exchange.CertificateDto> GetCertificates(List<int> serverRoleIds)
        {
            // ToList ends the database query so the string splitting runs in memory. Null lists
            // become empty arrays and empty entries are dropped, so "a,,b" gives two items.
            return new UnitOfWork().Repository<Ssl>().Where(x => serverRoleIds.Contains(x.ServerRoleId)).ToList().Select(x => new Models.Exchange.CertificateDto
            {
                Name = x.Name,
                CertificateVips = (x.Vips ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries),
                CertificateFqdns = (x.Fqdns ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
            }).ToList();
        }

        #region The Office 365 offer catalogue and customers (O365OrganizationsController)

        /// <summary>Each offer of the catalogue as a subscription offer (its SKU is the offer's id).</summary>
        public List<Office365CustomerOfferModificationDto> GetO365Offers() =>
            Office365Offers.Load().SelectMany(offer => (offer.Offers ?? new List<Amazon.OffersService.Models.CustomerOfferDetailDto>()).Select(detail => new Office365CustomerOfferModificationDto
            {
                SubscriptionDto = new Office365SubscriptionUpgradeOfferDto { ProductId = offer.Products?.ProductId, SkuId = detail.OfferId, OfferName = detail.Name, OfferActive = true }
            })).ToList();

        public StatusDto AddUpdateO365Offers(Office365OffersDto input)
        {
            // The catalogue is handed to Office365Offers.Save as given, and whatever Save returns
            // is not inspected before Ok is built.
            Office365Offers.Save(input.Offers);
            return OrganizationDirectory.Ok(new StatusDto());
        }

        /// <summary>The stored billing rows of the offer: the panel keeps none (an order carries no billing dates).</summary>
        public List<O365CustomerOfferDetailsDto> GetO365CustomerOfferDetails(int? organizationId, string region, int offerId) => new List<O365CustomerOfferDetailsDto>();

        /// <summary>
        /// Remove reports whether the offer was found, and false becomes a NotFound status.
        /// </summary>
        public StatusDto DeleteO365Offers(string offerId) =>
            Office365Offers.Remove(offerId) ? OrganizationDirectory.Ok(new StatusDto()) : OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "offer not found");

        /// <summary>The partner's customers: the Office 365 organizations, by company name or search, paged.</summary>
        public O365CustomerListDto GetO365Customer(bool hasApiUser, string companyName, int currentPage, int pageSize, string search, string authorizedUser, string adminName, string adminLicence)
        {
            // The type filter and the ordering run in the database. The company name and search
            // filters run in memory after ToList, both ignore case, and search matches anywhere in
            // the name, a space and the default domain.
            var customers = new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == OrganizationTransaction.Office365).OrderBy(x => x.SystemName).ToList()
                .Where(x => string.IsNullOrEmpty(companyName) || string.Equals(x.SystemName, companyName, System.StringComparison.OrdinalIgnoreCase))
                .Where(x => string.IsNullOrEmpty(search) || (x.SystemName + " " + x.DefaultDomain).IndexOf(search, System.StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(x => new O365CustomerDto { CompanyName = x.SystemName, DefaultDomain = x.DefaultDomain, CustomerMSOLId = x.OrganizationMSOLId, ServerRoleId = x.ServerRoleId, OwnerId = x.OwnerId });
            // A positive pageSize pages from a 1-based currentPage, so page 3 of size 10 skips 20.
            // Pages below 1 act as page 1, and a pageSize of 0 or less returns every match.
            return OrganizationDirectory.Ok(new O365CustomerListDto { Customers = (pageSize > 0 ? customers.Skip(pageSize * System.Math.Max(currentPage - 1, 0)).Take(pageSize) : customers).ToList() });
        }

        /// <summary>Records a tenant that the Office 365 service holds already as an organization of the owner.</summary>
        public StatusDto ImportO365Customer(O365CustomerDto customerDto, int ownerId)
        {
            var rows = new UnitOfWork().Repository<Organization>();
            // Company names must be unique among all organizations, not only Office 365 ones, and
            // a duplicate returns Conflict before any remote call.
            if (rows.Any(x => x.SystemName == customerDto.CompanyName))
            {
                return SkypeServerCommunication.Check(OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.Conflict, customerDto.CompanyName + " is recorded already"));
            }
            var org = new Organization { SystemName = customerDto.CompanyName, DisplayName = customerDto.CompanyName, OrganizationType = OrganizationTransaction.Office365, OwnerId = ownerId, AddedBy = ownerId, ServerRoleId = customerDto.ServerRoleId, DefaultDomain = customerDto.DefaultDomain, OrganizationMSOLId = customerDto.CustomerMSOLId, Provider = "office365", CreatedDate = System.DateTime.UtcNow };
            try
            {
                // The domain listing serves here only as a reachability test: its result is
                // discarded, and any exception becomes a BadGateway status carrying the exception
                // message, so nothing is stored for an unreachable tenant.
                Office365Tenant.List(null, org, BRARENEX.Common.Provisioning.Dtos.Office365.Office365Kinds.Domain);
            }
            catch (System.Exception ex)
            {
                return SkypeServerCommunication.Check(OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.BadGateway, ex.Message));
            }
            // The row is added only after the remote call has succeeded.
            using (var scope = new UnitOfWorkScope())
            {
                rows.Add(org);
                scope.Complete();
            }
            return OrganizationDirectory.Ok(new StatusDto());
        }

        /// <summary>A panel setting by its name (HcConfigurations), else the API's appSetting of that name.</summary>
        public ConfigurationItemInputDto GetConfigurationItemByCode(string code) => new ConfigurationItemInputDto
        {
            SystemName = code,
            Value = new UnitOfWork().Repository<HcConfigurations>().Where(x => x.SettingName == code && x.OwnerId == 0).Select(x => x.Value).FirstOrDefault()
                ?? System.Configuration.ConfigurationManager.AppSettings[code]
        };

        #endregion
    }
}
