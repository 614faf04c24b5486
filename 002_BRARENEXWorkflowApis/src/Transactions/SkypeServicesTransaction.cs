/*
 * Checks each recorded Skype user that is not in state 7 (of one organization, or of all when
 * orgId is 0) by asking its registrar pool's server for the user's advanced settings. Rows of
 * users the server reports as not enabled are then deleted in one scope. Any other error is
 * gathered under the user's SIP address. The count summary is logged through LogCallback and
 * returned with an HTTP status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The scheduled Skype work: the Skype users recorded (of one organization, or all) brought in line with
    /// the users their registrar pool's server holds; a user the server no longer holds is forgotten.
    /// </summary>
    public class SkypeServicesTransaction : TransactionBase, ISkypeServicesTransaction
    {
        public SkypeServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEndpointsTransaction Endpoints { get; set; }

        public Func<string, bool> LogCallback { get; set; }

        /// <summary>
        /// The scheduled entry passes apiUserId 0 and keeps the caller's logging flag and
        /// organization filter.
        /// </summary>
        public StatusDto SkypeSyncOrganizationResources(bool logging = false, int orgId = 0) => SyncSkypeResources(0, logging, orgId);

        public StatusDto SyncSkypeResources(int apiUserId, bool logging = false, int orgId = 0)
        {
            var users = new UnitOfWork().Repository<SkypeUser>().Where(x => x.State != 7 && (orgId == 0 || x.OrganizationId == orgId)).ToList();
            var gone = new List<SkypeUser>();
            var failed = new List<string>();
            foreach (var user in users)
            {
                try
                {
                    // The answer is not used; only whether the call throws matters. A message
                    // containing "is not enabled" marks the user as gone, while any other failure
                    // keeps the row and adds it to the failure list.
                    SkypeServerCommunication.Call(Endpoints, user.PoolId, (skype, settings) => skype.GetSkypeUserAdvancedSettings(new SkypeUserPDto { Settings = settings, SipAddress = user.SipAddress }));
                }
                catch (Exception ex) when (ex.Message.Contains("is not enabled"))
                {
                    gone.Add(user);
                }
                catch (Exception ex)
                {
                    failed.Add(user.SipAddress + ": " + ex.Message);
                }
            }
            // Deletes run only after every user has been asked, all inside one scope that is
            // completed once.
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SkypeUser>();
                foreach (var user in gone)
                {
                    rows.Delete(user);
                }
                scope.Complete();
            }
            var message = users.Count + " Skype user(s) checked, " + gone.Count + " no longer on their server, " + failed.Count + " failed";
            if (logging)
            {
                // The summary is logged only when logging is requested and a callback is set.
                LogCallback?.Invoke(message);
            }
            // Example: 10 checked, 2 gone and 1 failed gives BadGateway, with the summary followed
            // by that user's "sip: message". With no failures the answer is OK with the summary
            // alone.
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, failed.Count == 0 ? message : message + ": " + string.Join("; ", failed));
        }
    }
}
