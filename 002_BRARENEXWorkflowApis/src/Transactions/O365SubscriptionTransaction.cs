/*
 * Keeps Office 365 subscriptions as repository rows and mirrors each change on the organization's
 * tenant through Office365Tenant calls made with Endpoints. Writes look up the row and its
 * organization, send the order or object update to the tenant first, and then save the row with
 * Save. Reads build their results with ToDtos, which lists the tenant's subscription orders for
 * each organization involved and takes each row's paid flag from the matching order. Add-ons are
 * stored as rows whose ParentSubscriptionId points at the subscription they were ordered for.
 * Endpoints must be set before any method that reaches the tenant is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using O365Subscription = BRARENEX.DAL.Entities.O365Subscription;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class O365SubscriptionTransaction : Office365BaseTransaction,IO365SubscriptionTransaction
    {
        private IServersTransaction _serverTransaction;

        public IServersTransaction ServerTransaction
        {
            get { return _serverTransaction; }
            set { _serverTransaction = value; }
        }

        private IEndpointsTransaction _endpoints;
        /// <summary>
        /// Passed to every Office365Tenant call in this class, so this class cannot reach any
        /// tenant while it is unset.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

       
        public SubscriptionListDto ListO365Subscription(SubscriptionSearchDto o365Subscription, string provider = "office365")
        {
            return null;
        }

        public SubscriptionListDto AddNewO365Subscription(SubscriptionListDto subListDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public StatusDto UpdateO365Subscription(SubscriptionDto subDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public SubscriptionDto GetO365SubscriptionDetails(int subscriptionId)
        {
            return null;
        }

        public StatusDto UpdateO365SubscriptionActivationStatus(SubscriptionStatusDto subStatusDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public StatusDto UpdateCustomerSubscriptionsDb(int organizationId)
        {
            return null;
        }

        public Office365AddOnSubscriptionsDto GetSubscribedAddOns(SubscriptionDto sub, O365OrganizationDto org)
        {
            return null;
        }

        public Office365OfferAddOnsDto GetAllAddOns(SubscriptionDto sub, Models.Resource.ResourcesDto resourceLisModel)
        {
            return null;
        }

        public Office365AddOnOfferOrdersDto PurchaseAddOns(Office365AddOnOfferOrdersDto input, SubscriptionDto sub,
            Models.Resource.ResourcesDto resources)
        {
            return null;
        }

        public Office365SubscriptionUpgradeListDto GetSubscriptionAvailableUpgrades(Office365SubscriptionUpgradesOpsDto inputDto, int serverRoleId)
        {
            return null;
        }

        public Office365SubscriptionUpgradesOpsDto UpgradeSubscription(Office365SubscriptionUpgradesOpsDto inputDto, SubscriptionDto subscription)
        {
            return null;
        }

        #region As O365OrganizationsController calls them: a subscription is an order placed on the tenant (billing: it stays unpaid until paid there)

        /// <summary>
        /// IsPaid is true only when a tenant order is keyed by the row's OrderId and that order's
        /// IsPaid property is exactly "true". A null OrderId is looked up under an empty key, so
        /// TryGetValue, which rejects a null key, is never given one.
        /// </summary>
        private SubscriptionDto ToDto(O365Subscription row, Dictionary<string, Office365ObjectPDto> orders) => new SubscriptionDto
        {
            SubscriptionId = row.Id, OrganizationId = row.OrganizationId, ProductId = row.ProductId, OfferId = row.OfferId, AddOnOfferId = row.AddOnOfferId,
            Quantity = row.Quantity, OrderId = row.OrderId, IsActive = row.IsActive,
            IsPaid = orders.TryGetValue(row.OrderId ?? "", out var order) && order.Property("IsPaid") == "true"
        };

        /// <summary>
        /// The rows are materialized once, so the query runs a single time and the same list feeds
        /// both the organization scan and the mapping. Orders from all organizations share one
        /// dictionary keyed by order name, and a later name overwrites an earlier one.
        /// </summary>
        private List<SubscriptionDto> ToDtos(IEnumerable<O365Subscription> rows)
        {
            var list = rows.ToList();
            var orders = new Dictionary<string, Office365ObjectPDto>();
            // There is one tenant listing per distinct organization: rows of organizations 3, 3
            // and 5 cause two listings. Ids that Find resolves to null are skipped, so their rows
            // get IsPaid false.
            foreach (var org in list.Select(x => x.OrganizationId).Distinct().Select(Find).Where(x => x != null))
            {
                foreach (var order in Office365Tenant.List(Endpoints, org, Office365Kinds.Subscription))
                {
                    orders[order.Name] = order;
                }
            }
            return list.Select(x => ToDto(x, orders)).ToList();
        }

        /// <summary>Places the order of Quantity seats of the offer on the organization's tenant; its id.</summary>
        private string PlaceOrder(Organization org, int? offerId, int quantity)
        {
            // A missing organization or one that is not of the Office365 type is reported as
            // NotFound with the NotOffice365 message.
            if (org == null || org.OrganizationType != OrganizationTransaction.Office365)
            {
                Check(Fail(new StatusDto(), HttpStatusCode.NotFound, Office365Tenant.NotOffice365));
            }
            // A null offer id is sent as a null OfferId. The tenant is addressed by the
            // organization's SystemName.
            var order = Office365Tenant.Call(Endpoints, org, o => o.PlaceOrder(new Office365OrderPDto { TenantName = org.SystemName, OfferId = offerId?.ToString(), Quantity = quantity }));
            // Every tenant error is joined with "; " into one BadGateway message, and then the
            // order id is returned.
            if (order.Errors != null && order.Errors.Count > 0)
            {
                Check(Fail(new StatusDto(), HttpStatusCode.BadGateway, string.Join("; ", order.Errors)));
            }
            return order.OrderId;
        }

        /// <summary>
        /// An Id of 0 marks a new row, and the entity returned by Add replaces the one passed in
        /// before it is returned. Complete is called inside the scope, before it is disposed.
        /// </summary>
        private static O365Subscription Save(O365Subscription row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<O365Subscription>();
                if (row.Id == 0)
                {
                    row = rows.Add(row);
                }
                else
                {
                    rows.Update(row);
                }
                scope.Complete();
                return row;
            }
        }

        /// <summary>
        /// Only top-level rows (no parent) are read. The IsActive filter runs in memory after
        /// ToList, and a null search or a null IsActive keeps every row. The result is ordered by
        /// Id.
        /// </summary>
        public List<SubscriptionDto> GetO365SubscriptionsForOrganization(int organizationId, SubscriptionSearchDto search) =>
            ToDtos(new UnitOfWork().Repository<O365Subscription>().Where(x => x.OrganizationId == organizationId && x.ParentSubscriptionId == null).OrderBy(x => x.Id).ToList()
                .Where(x => search?.IsActive == null || x.IsActive == search.IsActive));

        /// <summary>Orders the offer for the organization; 304 when it holds a subscription of that offer already.</summary>
        public int AddUpdateSubscription(SubscriptionListDto input, bool isUpdate)
        {
            // A top-level row with the same organization and offer, active or not, short-circuits
            // with 304 before anything is ordered on the tenant.
            var rows = new UnitOfWork().Repository<O365Subscription>();
            if (rows.Any(x => x.OrganizationId == input.OrganizationId && x.OfferId == input.OfferId && x.ParentSubscriptionId == null))
            {
                return (int)HttpStatusCode.NotModified;
            }
            // The row is written only after the tenant order returns, so it carries the tenant's
            // order id.
            var orderId = PlaceOrder(Find(input.OrganizationId), input.OfferId, input.Quantity);
            Save(new O365Subscription { OrganizationId = input.OrganizationId, OfferId = input.OfferId, ProductId = input.ProductId, Quantity = input.Quantity, OrderId = orderId, IsActive = true });
            return (int)HttpStatusCode.OK;
        }

        /// <summary>Changes the seats of the subscription on the tenant and in its row.</summary>
        public StatusDto UpdateSubscriptionDetails(SubscriptionDto input)
        {
            // The tenant object is updated before the row, so the stored quantity changes only
            // once the tenant call has been handed to Check.
            var (row, org) = FindSubscription(input.SubscriptionId);
            Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Office365Kinds.Subscription, row.OrderId, new Dictionary<string, string> { ["Quantity"] = input.Quantity.ToString() }))));
            row.Quantity = input.Quantity;
            Save(row);
            return Ok(new StatusDto());
        }

        public SubscriptionDto GetSubscriptionByOrganizationIdAndSubscriptionId(int organizationId, int subscriptionId) =>
            ToDtos(new UnitOfWork().Repository<O365Subscription>().Where(x => x.OrganizationId == organizationId && x.Id == subscriptionId).ToList()).FirstOrDefault();

        public StatusDto UpdateSubscriptionActivationStatus(int subscriptionId, bool isActive)
        {
            var (row, org) = FindSubscription(subscriptionId);
            // True is sent to the tenant as "Active" and false as "Suspended". The row's IsActive
            // is then set to match.
            Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Office365Kinds.Subscription, row.OrderId, new Dictionary<string, string> { ["Status"] = isActive ? "Active" : "Suspended" }))));
            row.IsActive = isActive;
            Save(row);
            return Ok(new StatusDto());
        }

        /// <summary>
        /// Returns the add-on rows recorded under the subscription, oldest Id first.
        /// </summary>
        public List<SubscriptionDto> GetSubscribedAddOnsOrder(int subscriptionId) =>
            ToDtos(new UnitOfWork().Repository<O365Subscription>().Where(x => x.ParentSubscriptionId == subscriptionId).OrderBy(x => x.Id).ToList());

        /// <summary>The subscriptions that match each filter by its column's name (OrganizationId, OfferId; "deleted" true matches none: a deleted one has no row).</summary>
        public List<SubscriptionDto> GetSubscriptionsDetails(List<Param> filters, string orderBy)
        {
            // Every row is loaded and then filtered in memory. The filters combine as AND, and
            // columns other than the three recognized ones are ignored.
            var rows = new UnitOfWork().Repository<O365Subscription>().ToList().AsEnumerable();
            foreach (var filter in filters ?? new List<Param>())
            {
                // Only the last dotted segment names the column, so "s.OrganizationId" is matched
                // as OrganizationId.
                var column = filter.Name.Split('.').Last();
                // The value is declared inside the loop, so each deferred Where captures its own
                // filter's value.
                var value = filter.Value?.ToString();
                // Columns match case-insensitively, and values are compared as strings: "12"
                // matches OrganizationId 12. The deleted filter keeps all rows when its value is
                // "False" and drops all rows otherwise.
                rows = string.Equals(column, "deleted", System.StringComparison.OrdinalIgnoreCase) ? rows.Where(x => value == bool.FalseString)
                    : string.Equals(column, "OrganizationId", System.StringComparison.OrdinalIgnoreCase) ? rows.Where(x => x.OrganizationId.ToString() == value)
                    : string.Equals(column, "OfferId", System.StringComparison.OrdinalIgnoreCase) ? rows.Where(x => x.OfferId?.ToString() == value)
                    : rows;
            }
            return ToDtos(rows);
        }

        /// <summary>Orders the add-on for the subscription's organization and records it under the subscription.</summary>
        public StatusDto AddUpdateCustomerOfferOrders(Office365AddOnOfferOrdersDto input)
        {
            // The add-on takes the organization of its parent row, and its offer goes into
            // AddOnOfferId while OfferId stays unset.
            var (row, org) = FindSubscription(input.SubscriptionId);
            var orderId = PlaceOrder(org, input.OfferId, input.Quantity);
            Save(new O365Subscription { OrganizationId = row.OrganizationId, ParentSubscriptionId = row.Id, AddOnOfferId = input.OfferId, Quantity = input.Quantity, OrderId = orderId, IsActive = true });
            return Ok(new StatusDto());
        }

        /// <summary>Orders the target offer for the subscription, which then holds it.</summary>
        public StatusDto UpgradeSubscription(Office365SubscriptionUpgradesOpsDto inputDto)
        {
            var (row, org) = FindSubscription(inputDto.SubscriptionId);
            // TargetOfferId arrives as a string, and a non-numeric value is reported as
            // BadRequest.
            if (!int.TryParse(inputDto.TargetOfferId, out var targetOfferId))
            {
                Check(Fail(new StatusDto(), HttpStatusCode.BadRequest, "no target offer"));
            }
            // A quantity of zero or less keeps the row's seats: with input 0 and a row of 5, five
            // seats are ordered. The new OrderId replaces the old one, so IsPaid is later read
            // from the upgrade order.
            row.OrderId = PlaceOrder(org, targetOfferId, inputDto.Quantity > 0 ? inputDto.Quantity : row.Quantity);
            row.OfferId = targetOfferId;
            row.Quantity = inputDto.Quantity > 0 ? inputDto.Quantity : row.Quantity;
            Save(row);
            return Ok(new StatusDto());
        }

        #endregion
    }
}
