/*
 * Keeps one billing-settings row per owner and one limits row per user, and answers them as DTOs
 * carrying the "200" code. Every owner-level read or write goes through Change, which opens a
 * unit-of-work scope and loads the owner's row. When there is no row, Change inserts a default one
 * first, then applies an optional edit and maps the row back, so even a plain read can insert.
 * User-level methods read or upsert UserBillingConfig by UserId, and the purchase-limit answer
 * sets that limit against the user's unpaid invoice balance.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Billing settings of owners (BillingConfig, one row per owner, made on first use) and of
    /// users (UserBillingConfig). A status is set by "yes"/"enabled"/"true"/"on", else cleared.
    /// </summary>
    public class BillingConfigTransaction : TransactionBase, IBillingConfigTransaction
    {
        /// <summary>
        /// A row made by Change starts at BillingOff, and GetUserBillingSettings reports billing as
        /// enabled only for BillingOn.
        /// </summary>
        public const int BillingOff = 1;
        public const int BillingOn = 2;

        public BillingConfigTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public int AddOrUpdateBillingConfig(BillingConfigDto billingConfig, int apiUserId)
        {
            // A positive UserId in the DTO picks the owner, otherwise the caller's own row is
            // used. For example, UserId 0 with apiUserId 7 edits owner 7's settings, making that
            // row first when it is missing.
            var ownerId = billingConfig.UserId > 0 ? billingConfig.UserId : apiUserId;
            return Change(ownerId, config => Copy(billingConfig, config)).BillingConfigId;
        }

        /// <summary>
        /// Answers 1 after editing an existing row found by its id. Answers 0 without writing when
        /// the id is unknown or the row belongs to another owner. Unlike AddOrUpdateBillingConfig,
        /// it never creates a row.
        /// </summary>
        public int UpdateBillingConfig(BillingConfigDto billingConfig, int billingConfigId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<BillingConfig>();
                var config = configs.Get(billingConfigId);
                if (config == null || config.OwnerId != ownerId)
                {
                    return 0;
                }
                Copy(billingConfig, config);
                configs.Update(config);
                scope.Complete();
                return 1;
            }
        }

        public BillingConfigDto GetBillingConfig(int ownerId, string currency = null)
        {
            // Change with no edit, so asking for an owner with no row stores a default row and
            // returns it.
            return Change(ownerId, null);
        }

        public BillingSettingsDto GetUserBillingSettings(int userId, string currency = null)
        {
            int ownerId;
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().Get(userId);
                // An unknown user resolves to owner 0, whose settings are then read, or made if
                // missing.
                ownerId = user == null ? 0 : user.OwnerId;
                scope.Complete();
            }
            var config = GetBillingConfig(ownerId);
            // A currency passed in overrides the owner's stored code. PurchaseLimit comes from the
            // user's own row, so it is the DTO default when the user has none.
            return new BillingSettingsDto
            {
                UserId = userId,
                OwnerId = ownerId,
                BillingEnabled = config.BillingStatus == BillingOn,
                TaxEnabled = config.TaxStatus,
                GatewaysEnabled = config.GatewayStatus,
                CurrencyCode = currency ?? config.CurrencyCode,
                PurchaseLimit = GetUserBillingConfig(userId, 0).PurchaseLimit,
                Code = Ok,
                Success = true
            };
        }

        public UserBillingConfigDto GetUserBillingConfig(int userId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var config = new UnitOfWork().Repository<UserBillingConfig>().Where(x => x.UserId == userId).FirstOrDefault();
                scope.Complete();
                var dto = new UserBillingConfigDto { UserId = userId, Code = Ok, Success = true };
                // A user with no row gets a DTO carrying only UserId and the success code, with
                // every limit left at its default.
                if (config != null)
                {
                    dto.ResourceCapacity = config.ResourceCapacity;
                    dto.KeyResourceMaxDiskSpaceInMb = config.KeyResourceMaxDiskSpaceInMb;
                    dto.KeyResourceMaxDatabaseSizeInMb = config.KeyResourceMaxDatabaseSizeInMb;
                    dto.PurchaseLimit = config.PurchaseLimit;
                    dto.ModifiedBy = config.ModifiedBy;
                    dto.IsInBillingCycle = config.IsInBillingCycle;
                    dto.IsDefaulter = config.IsDefaulter;
                    dto.GracePeriodDuration = config.GracePeriodDuration;
                    dto.AccessLockDuration = config.AccessLockDuration;
                    dto.DeleteUserDuration = config.DeleteUserDuration;
                    dto.SuspendAfter = config.SuspendAfter;
                }
                return dto;
            }
        }

        public UserBillingConfigDto GetUserBillingStateDurations(int userId)
        {
            return GetUserBillingConfig(userId, 0);
        }

        public UserBillingConfigDto UpdateUserBillingConfig(UserBillingConfigDto userBillingConfig)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<UserBillingConfig>();
                // Upsert keyed on UserId: a missing row is built in memory, and because its
                // UserConfigId is still 0 below, it goes to Add instead of Update.
                var config = configs.Where(x => x.UserId == userBillingConfig.UserId).FirstOrDefault() ?? new UserBillingConfig { UserId = userBillingConfig.UserId };
                // Only these seven fields are written from the DTO, and the duration fields keep
                // what the row holds.
                config.ResourceCapacity = userBillingConfig.ResourceCapacity;
                config.KeyResourceMaxDiskSpaceInMb = userBillingConfig.KeyResourceMaxDiskSpaceInMb;
                config.KeyResourceMaxDatabaseSizeInMb = userBillingConfig.KeyResourceMaxDatabaseSizeInMb;
                config.PurchaseLimit = userBillingConfig.PurchaseLimit;
                config.ModifiedBy = userBillingConfig.ModifiedBy;
                config.IsInBillingCycle = userBillingConfig.IsInBillingCycle;
                config.IsDefaulter = userBillingConfig.IsDefaulter;
                if (config.UserConfigId > 0)
                {
                    configs.Update(config);
                }
                else
                {
                    configs.Add(config);
                }
                scope.Complete();
            }
            // Read back after the scope completes, so the answer reflects the stored row.
            return GetUserBillingConfig(userBillingConfig.UserId, 0);
        }

        public PurchaseLimitDto GetUserPurchaseLimit(int userId)
        {
            var limit = GetUserBillingConfig(userId, 0).PurchaseLimit;
            decimal due;
            using (var scope = new UnitOfWorkScope())
            {
                // Due is what is still owed on the user's unpaid invoices, each adding Total minus
                // PaidAmount.
                due = new UnitOfWork().Repository<Invoice>().Where(x => x.UserId == userId && x.Status == InvoiceTransaction.Unpaid)
                    .ToList().Sum(x => x.Total - x.PaidAmount);
                scope.Complete();
            }
            // Available never drops below zero: a limit of 100 with 40 due gives 60, and with 130
            // due it gives 0.
            return new PurchaseLimitDto { UserId = userId, PurchaseLimit = limit, Due = due, Available = Math.Max(limit - due, 0), Code = Ok, Success = true };
        }

        public BillingConfigDto SetBillingStatus(int ownerId, string status)
        {
            // Billing status is stored as one of the two numeric constants, while the gateway and
            // tax flags below are stored as booleans.
            return Change(ownerId, config => config.BillingStatus = IsOn(status) ? BillingOn : BillingOff);
        }

        public BillingConfigDto SetGatewaysStatus(int ownerId, string status)
        {
            return Change(ownerId, config => config.GatewayStatus = IsOn(status));
        }

        public BillingConfigDto SetTaxStatus(int ownerId, string status)
        {
            return Change(ownerId, config => config.TaxStatus = IsOn(status));
        }

        public CurrencyConfigDto GetCurrencyConfig(int ownerId)
        {
            var config = GetBillingConfig(ownerId);
            return new CurrencyConfigDto { CurrencyId = config.CurrencyId, CurrencyCode = config.CurrencyCode, Code = Ok, Success = true };
        }

        public CurrencyConfigDto UpdateCurrencyConfig(CurrencyConfigDto currencyConfig, int ownerId)
        {
            var config = Change(ownerId, x =>
            {
                x.CurrencyId = currencyConfig.CurrencyId;
                x.CurrencyCode = currencyConfig.CurrencyCode;
            });
            return new CurrencyConfigDto { CurrencyId = config.CurrencyId, CurrencyCode = config.CurrencyCode, Code = Ok, Success = true };
        }

        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        private static bool IsOn(string status)
        {
            // Null becomes empty, and surrounding spaces and case are ignored, so " ON " counts as
            // on while "off", "no" or "" clear the setting.
            var value = (status ?? "").Trim().ToLowerInvariant();
            // "2", the value of BillingOn, is accepted as well, so a caller may send the numeric
            // status.
            return value == "yes" || value == "enabled" || value == "enable" || value == "true" || value == "on" || value == "2";
        }

        private static void Copy(BillingConfigDto dto, BillingConfig config)
        {
            // BillingStatus is kept when the DTO leaves it null. Every other field is overwritten
            // as sent, so a null currency code clears the stored one.
            config.BillingStatus = dto.BillingStatus ?? config.BillingStatus;
            config.TaxStatus = dto.TaxStatus;
            config.GatewayStatus = dto.GatewayStatus;
            config.InvoiceDueDays = dto.InvoiceDueDays;
            config.CurrencyId = dto.CurrencyId;
            config.CurrencyCode = dto.CurrencyCode;
        }

        /// <summary>The owner's settings (made when missing), changed by change when given.</summary>
        private static BillingConfigDto Change(int ownerId, Action<BillingConfig> change)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<BillingConfig>();
                var config = configs.Where(x => x.OwnerId == ownerId).FirstOrDefault();
                if (config == null)
                {
                    // A missing row is inserted with billing off and the due days from
                    // InvoiceTransaction.DueDays, before any edit is applied.
                    config = configs.Add(new BillingConfig { OwnerId = ownerId, BillingStatus = BillingOff, InvoiceDueDays = InvoiceTransaction.DueDays });
                }
                // A null change makes this a read, so no Update is issued, though an inserted
                // default is still committed.
                if (change != null)
                {
                    change(config);
                    configs.Update(config);
                }
                scope.Complete();
                // Built from the row as it stands after the edit.
                return new BillingConfigDto
                {
                    BillingConfigId = config.Id,
                    UserId = config.OwnerId,
                    BillingStatus = config.BillingStatus,
                    TaxStatus = config.TaxStatus,
                    GatewayStatus = config.GatewayStatus,
                    InvoiceDueDays = config.InvoiceDueDays,
                    CurrencyId = config.CurrencyId,
                    CurrencyCode = config.CurrencyCode,
                    Code = Ok,
                    Success = true
                };
            }
        }
    }
}
