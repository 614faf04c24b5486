/*
 * Serves Exchange mailbox, message-tracking and custom-report requests by running calls to one
 * report repository inside unit-of-work scopes opened from Provider. The constructor hands the
 * repository the Exchange method, which resolves an organization's Exchange endpoint from its
 * server role, so the repository can reach the live server. Read methods open a scope, fetch a DTO
 * and return it once the scope is disposed. Write methods build or load a custom-report row,
 * change it, and leave saving to the end of the scope. Custom reports are never removed: deletion
 * only sets flags on the row.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Web;
using AutoMapper;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Repositories.ExchangeServerReport.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Repositories.ExchangeServerReport;
using BRARENEX.Workflow.Apis.Resources.Logging;
using tbl_ExchangeCustomReports = BRARENEX.DAL.Entities.ExchangeCustomReport;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class ExchangeServerReportTransaction : TransactionBase,IExchangeServerReportTransaction
    {
          public IEndpointsTransaction Endpoints { get; set; }

          private readonly IExchangeServerReportRepository _exchangeServerReportRepo;

          /// <summary>The scopes the report bodies open (BeginTransaction); each saves its work at its end.</summary>
          private UnitOfWorkScopeProvider exUow => Provider;

          public ExchangeServerReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
          {
              // Passes the Exchange method itself, not its result, so the endpoint lookup runs
              // each time the repository asks for an organization's endpoint.
              _exchangeServerReportRepo = new ExchangeServerReportRepository(Exchange);
          }

          /// <summary>Nothing to do here: the scope of BeginTransaction saves the changes at its end.</summary>
          private static void CommitChanges()
          {
          }

          /// <summary>The Exchange endpoint of the organization's server role; null when it has none.</summary>
          private BRARENEX.Provisioning.Endpoints.Interfaces.IExchangeServerEndpoint Exchange(int organizationId)
          {
              int serverRoleId;
              // The organization lookup gets its own short scope, which is completed before the
              // server and endpoint are resolved outside it.
              using (var scope = new UnitOfWorkScope())
              {
                  // FirstOrDefault yields 0 when no organization has this id, and a 0 role skips
                  // the server lookup so the method returns null.
                  serverRoleId = new UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>().Where(o => o.Id == organizationId).Select(o => o.ServerRoleId).FirstOrDefault();
                  scope.Complete();
              }
              var server = serverRoleId > 0 ? ExgConfTransaction.ServerOf(serverRoleId) : null;
              // The endpoint is chosen by the server's Ip. When the Endpoints property is unset, a
              // new EndpointsTransaction is built on each call.
              return server == null ? null : (Endpoints ?? new EndpointsTransaction()).GetExchangeServerEndpoint(server.Ip);
          }

          #region Exchange server apis

          public MailboxStatsReportDto GetExchangeServerMailboxStatsReport(MailboxReportSearchDto search)
          {
            MailboxStatsReportDto exMbxList;
            // The scope covers only the repository call, and the DTO is returned after the scope
            // is disposed; the other read methods below follow the same pattern.
            using (exUow.BeginTransaction())
            {
                exMbxList = _exchangeServerReportRepo.GetExchangeMailboxesStats(search);
            }
            return exMbxList;
          }

        public ExchangeMailboxReportListDto GetExchangeServerMailboxListReport(MailboxReportSearchDto search)
          {
             ExchangeMailboxReportListDto exMbxList;
            using (exUow.BeginTransaction())
            {
                exMbxList = _exchangeServerReportRepo.GetMailboxesReports(search);
            }
            return exMbxList;
          }


      public ExchangeCustomReportDto SaveExchangeCustomReport(ExchangeCustomReportDto exchangeCustomReport)
        {
            ExchangeCustomReportDto report = null;

            // The duplicate check passes 0 as the id and runs before any scope opens. It uses the
            // name as sent, while the stored name is trimmed and has its spaces turned to hyphens.
            var reportExist = IsReportNameExist(exchangeCustomReport.ReportName, exchangeCustomReport.CustomerId,0);
            if (reportExist)
            {
                // When this customer already has the name, a failed DTO carrying
                // Errors.ReportAlReadExist is returned and nothing is added.
                return new ExchangeCustomReportDto()
                {
                    ErrorMessage = Errors.ReportAlReadExist,
                    Success = false
                };
            }

                using (exUow.BeginTransaction())
                {
                    // New reports start active. The name is trimmed first and its inner spaces
                    // then become hyphens, so " Mail Usage " is stored as "Mail-Usage".
                    var addExReport = new tbl_ExchangeCustomReports()
                    {
                        Active = true,
                        AddedDate = DateTime.UtcNow.StandardDateTime(),
                        CreatedBy = exchangeCustomReport.ApiUserId,
                        CustomerId = exchangeCustomReport.CustomerId,
                        ReportName = exchangeCustomReport.ReportName.Trim().Replace(" ", "-"),
                        ReportId = exchangeCustomReport.ReportId,
                    };

                    _exchangeServerReportRepo.Add(addExReport);
                    CommitChanges();
                }

                // The success DTO carries no id or name of the saved row.
                report =  new ExchangeCustomReportDto()
                {
                    Success = true,
                };
            return report;
        }


        public StatusDto UpdateExgCustomReport(ExchangeCustomReportDto exchangeCustomReport)
        {
            using (exUow.BeginTransaction())
            {
                // Only ModifiedDate, ModifiedBy and Active come from the request, and every other
                // field of the stored report stays as it was.
                var exReport = _exchangeServerReportRepo.Single(x=>x.Id==exchangeCustomReport.Id);
                exReport.ModifiedDate = DateTime.UtcNow.StandardDateTime();
                exReport.ModifiedBy = exchangeCustomReport.ApiUserId;
                exReport.Active = exchangeCustomReport.Active;

                _exchangeServerReportRepo.Update(exReport);
                CommitChanges();

                CommitChanges();

                // The status is returned inside the using block, so the scope is disposed, and its
                // work saved, before the caller receives it.
                return new StatusDto()
                {
                    Status = "Report Updated Sucessfully",
                    Success = true
                };
            }
        }

        public ExchangeCustomReportsDto GetAllExchangeCustomReports(ExchangeCustomReportSearchDto exchangeCustomReport)
        {
            ExchangeCustomReportsDto allreports;
            using (exUow.BeginTransaction())
            {
                allreports = _exchangeServerReportRepo.GetAllExReports(exchangeCustomReport);
            }

            return allreports;
        }

        public ExchangeGenericReportListDto CreateGenericReport(int reportId)
        {
            ExchangeGenericReportListDto columnNames;
            using (exUow.BeginTransaction())
            {
                columnNames = _exchangeServerReportRepo.GetGenericReportColumnList(reportId);
            }
            return columnNames;
        }      
        
        public ExchangeCustomReportDto GetCustomReportDetails(int reportId)
        {
        ExchangeCustomReportDto exReportDetails;
            using (exUow.BeginTransaction())
            {
                exReportDetails = _exchangeServerReportRepo.GetCustomReportDetailsByReportId(reportId);
            }
            return exReportDetails;
        }        
        
        public StatusDto DeleteCustomReport(int reportId,int apiUserId)
        {
            using (exUow.BeginTransaction())
            {
                // Soft delete: the row stays in place, marked IsDeleted and inactive, with who
                // changed it and when.
                var exReport=_exchangeServerReportRepo.Single(x=>x.Id==reportId);
                exReport.IsDeleted = true;
                exReport.Active = false;
                exReport.ModifiedDate = DateTime.UtcNow.StandardDateTime();
                exReport.ModifiedBy = apiUserId;

                _exchangeServerReportRepo.Update(exReport);
                CommitChanges();
            }
            // Status is an empty string on success.
            return new StatusDto() { Status = "", Success = true };
        }

        /// <summary>
        /// True when the repository finds a report with this name for this customer; exId is passed
        /// through to that lookup unchanged.
        /// </summary>
        private bool IsReportNameExist(string reportName, long customerId,int exId)
        {
            var report=_exchangeServerReportRepo.GetExchangeCustomReport(reportName,customerId,exId);
            return report!=null;
        }


        #endregion

        #region Message Tracking

        public MessageTrackingListDto GetExchangeMessageTrackingReport(
            ExchangeMessageTraceReportsSearchDto input)
        {
            MessageTrackingListDto result;

            using (exUow.BeginTransaction())
            {
                // The search DTO goes to the repository as received.
                result = _exchangeServerReportRepo.GetMessageTrackingReports(input);
            }

            return result;
        }
        
        

       public TrackingEventListDto GetMessageTracking(
            ExchangeMessageTraceSearchDto input)
        {
            TrackingEventListDto result;

            using (exUow.BeginTransaction())
            {
                // The search DTO goes to the repository as received, inside its own scope.
                result = _exchangeServerReportRepo.GetMessageTracking(input);
            }

            return result;
        }
        
        #endregion
    }
}
