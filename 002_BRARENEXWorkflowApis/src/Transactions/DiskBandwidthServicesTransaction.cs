using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The scheduled usage jobs. Usage (MB) is read per item from the item's server (a mailbox from its
    /// Exchange agent) and stored for the item's owner: its disk use as it stands (DiskUsage), and its
    /// bandwidth as what it grew by since it was last read (BandWidthUsage). A customer is over a limit
    /// when its usage passes what its sold plans allow of the resource of that name (DiskSpace: its latest
    /// disk use; Bandwidth: this month's bandwidth); each such customer is recorded (ViolatedResources),
    /// and the overage e-mails tell those not told yet.
    /// </summary>
    public class DiskBandwidthServicesTransaction : TransactionBase, IDiskBandwidthServicesTransaction
    {
        public const string DiskResource = "DiskSpace";
        public const string BandwidthResource = "Bandwidth";
        private const string MailboxModule = "Mailbox";

        public DiskBandwidthServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IExgMailboxTransaction ExgMailboxTransaction { get; set; }

        public StatusDto CalculateDiskUsage(bool calculateoverusage = true)
        {
            var status = ReadUsage((uow, mailbox, ownerId, size) => uow.Repository<DiskUsage>().Add(new DiskUsage
            {
                UserId = ownerId, ModuleName = MailboxModule, RecordId = mailbox.Id, ServerRoleId = mailbox.ServerRoleId, UsageQuantity = size, Date = DateTime.Now
            }), "disk");
            return calculateoverusage && status.Success ? CalculateDiskOverage(false) : status;
        }

        public StatusDto CalculateBandwidthUsage(bool calculateoverusage = true)
        {
            var status = ReadUsage((uow, mailbox, ownerId, size) =>
            {
                var last = uow.Repository<BandWidthUsage>().Where(x => x.ModuleName == MailboxModule && x.RecordId == mailbox.Id).OrderByDescending(x => x.Id).FirstOrDefault();
                uow.Repository<BandWidthUsage>().Add(new BandWidthUsage
                {
                    UserId = ownerId, ModuleName = MailboxModule, RecordId = mailbox.Id, ServerRoleId = mailbox.ServerRoleId, UsageQuantity = Math.Max(0, size - (last?.Reading ?? 0)), Reading = size, Date = DateTime.Now
                });
            }, "bandwidth");
            return calculateoverusage && status.Success ? CalculateBandwidthOverage(false) : status;
        }

        public StatusDto CalculateBandwidthOverUsage() => CalculateBandwidthOverage(true);

        public StatusDto CalculateDiskOverUsage() => CalculateDiskOverage(true);

        /// <summary>The customers past their plans' Bandwidth this month; the usage is read first when asked.</summary>
        public StatusDto CalculateBandwidthOverage(bool calculateoverusage)
        {
            if (calculateoverusage)
            {
                CalculateBandwidthUsage(false);
            }
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var usage = new UnitOfWork().Repository<BandWidthUsage>().Where(x => x.Date >= month).ToList()
                .GroupBy(x => x.UserId).ToDictionary(g => g.Key, g => g.Sum(x => x.UsageQuantity));
            return Overage(BandwidthResource, usage);
        }

        /// <summary>The customers whose latest disk use (of each item) passes their plans' DiskSpace; the usage is read first when asked.</summary>
        public StatusDto CalculateDiskOverage(bool calculateoverusage)
        {
            if (calculateoverusage)
            {
                CalculateDiskUsage(false);
            }
            var usage = new UnitOfWork().Repository<DiskUsage>().ToList()
                .GroupBy(x => new { x.ModuleName, x.RecordId }).Select(g => g.OrderByDescending(x => x.Id).First())
                .GroupBy(x => x.UserId).ToDictionary(g => g.Key, g => g.Sum(x => x.UsageQuantity));
            return Overage(DiskResource, usage);
        }

        /// <summary>A mail to each customer found over a limit and not told yet; they are marked told.</summary>
        public List<EmailDto> BandwidthDiskUsageOverageEmails()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var violations = uow.Repository<ViolatedResources>().Where(x => !x.IsEmailSent).ToList();
                var ids = violations.Select(x => x.UserId).Distinct().ToList();
                var users = uow.Repository<User>().Where(u => ids.Contains(u.Id)).ToList().ToDictionary(u => u.Id);
                var emails = new List<EmailDto>();
                foreach (var violation in violations)
                {
                    if (users.TryGetValue(violation.UserId, out var user) && !string.IsNullOrWhiteSpace(user.Email))
                    {
                        emails.Add(new EmailDto
                        {
                            ToAddress = user.Email, UserId = user.Id, EmailType = "Overage",
                            Subject = violation.ResourceName + " limit exceeded",
                            Body = string.Format(CultureInfo.InvariantCulture, "Dear {0}, you use {1:0.##} MB of {2}, more than the {3:0.##} MB your plan allows.", user.FullName ?? user.UserName, violation.Usage, violation.ResourceName, violation.Limit)
                        });
                    }
                    violation.IsEmailSent = true;
                    uow.Repository<ViolatedResources>().Update(violation);
                }
                scope.Complete();
                return emails;
            }
        }

        /// <summary>Reads each mailbox's size (MB) from its Exchange agent and stores it for the organization's owner.</summary>
        private StatusDto ReadUsage(Action<UnitOfWork, ExgMailbox, int, double> store, string what)
        {
            var uow = new UnitOfWork();
            var mailboxes = uow.Repository<ExgMailbox>().ToList();
            var owners = uow.Repository<Organization>().ToList().ToDictionary(o => o.Id, o => o.OwnerId);
            var failed = new List<string>();
            var read = 0;
            foreach (var mailbox in mailboxes)
            {
                try
                {
                    var size = Megabytes(ExgMailboxTransaction.GetUserStatistics(mailbox.Id).TotalItemSize);
                    using (var scope = new UnitOfWorkScope())
                    {
                        store(new UnitOfWork(), mailbox, owners.TryGetValue(mailbox.OrganizationId, out var owner) ? owner : mailbox.CreatedBy, size);
                        scope.Complete();
                    }
                    read++;
                }
                catch (Exception ex)
                {
                    failed.Add(mailbox.PrimarySmtpAddress + ": " + ex.Message);
                }
            }
            var message = read + " of " + mailboxes.Count + " mailbox(es) " + what + " usage stored";
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, failed.Count == 0 ? message : message + ": " + string.Join("; ", failed));
        }

        /// <summary>The size as Exchange writes it ("1.5 MB (1,572,864 bytes)", "0 B", "12 KB"), in MB.</summary>
        public static double Megabytes(string size)
        {
            var bytes = Regex.Match(size ?? "", @"\(([\d,.]+) bytes\)");
            if (bytes.Success)
            {
                return double.Parse(bytes.Groups[1].Value.Replace(",", "").Replace(".", ""), CultureInfo.InvariantCulture) / 1048576;
            }
            var value = Regex.Match(size ?? "", @"([\d.]+)\s*(B|KB|MB|GB|TB)", RegexOptions.IgnoreCase);
            if (!value.Success)
            {
                return 0;
            }
            var power = Array.IndexOf(new[] { "B", "KB", "MB", "GB", "TB" }, value.Groups[2].Value.ToUpperInvariant());
            return double.Parse(value.Groups[1].Value, CultureInfo.InvariantCulture) * Math.Pow(1024, power) / 1048576;
        }

        /// <summary>
        /// Each customer whose usage passes the sum its sold plans (not disabled) allow of the resource
        /// (the plan's resource of that name, times the plan's quantity) is recorded, or its open record updated.
        /// </summary>
        private StatusDto Overage(string resourceName, Dictionary<int, double> usage)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var resourceIds = uow.Repository<Resource>().Where(r => r.Name == resourceName).Select(r => r.Id).ToList();
                var planLimits = uow.Repository<PlanResource>().Where(p => p.Name == resourceName || resourceIds.Contains(p.ResourceId)).ToList()
                    .GroupBy(p => p.PlanId).ToDictionary(g => g.Key, g => g.Sum(p => (double)p.Quantity));
                var planIds = planLimits.Keys.ToList();
                var limits = uow.Repository<SoldPlan>().Where(s => !s.IsDisabled && planIds.Contains(s.PlanId)).ToList()
                    .GroupBy(s => s.UserId).ToDictionary(g => g.Key, g => g.Sum(s => planLimits[s.PlanId] * Math.Max(s.Quantity, 1)));
                var over = new List<string>();
                foreach (var limit in limits)
                {
                    if (!usage.TryGetValue(limit.Key, out var used) || used <= limit.Value)
                    {
                        continue;
                    }
                    var violations = uow.Repository<ViolatedResources>();
                    var open = violations.FirstOrDefault(v => v.UserId == limit.Key && v.ResourceName == resourceName && v.DisabledDate == null);
                    if (open == null)
                    {
                        violations.Add(new ViolatedResources { UserId = limit.Key, ResourceName = resourceName, Usage = used, Limit = limit.Value, Date = DateTime.Now });
                    }
                    else
                    {
                        open.Usage = used;
                        open.Limit = limit.Value;
                        violations.Update(open);
                    }
                    over.Add(uow.Repository<User>().Where(u => u.Id == limit.Key).Select(u => u.UserName).FirstOrDefault() + string.Format(CultureInfo.InvariantCulture, " ({0:0.##} of {1:0.##} MB)", used, limit.Value));
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, over.Count + " customer(s) over their " + resourceName + " limit" + (over.Count == 0 ? "" : ": " + string.Join(", ", over)));
            }
        }
    }
}
