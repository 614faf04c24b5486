using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Exchange server reports: the mailboxes the panel holds (ExgMailbox), customers' saved
    /// reports (ExchangeCustomReport) and message tracking, asked of the Exchange server of the
    /// organization through its endpoint.
    /// </summary>
    public class ExchangeServerReportTransaction : TransactionBase,IExchangeServerReportTransaction
    {
          public IEndpointsTransaction Endpoints { get; set; }

          public ExchangeServerReportTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
          {
          }

          #region Exchange server apis

          public MailboxStatsReportDto GetExchangeServerMailboxStatsReport(MailboxReportSearchDto search)
          {
            MailboxStatsReportDto exMbxList;
            using (var scope = new UnitOfWorkScope())
            {
                var mailboxes = Mailboxes(new UnitOfWork(), search).ToList();
                exMbxList = new MailboxStatsReportDto
                {
                    ServerRoleId = search.ServerRoleId,
                    Mailboxes = mailboxes.Count,
                    Organizations = mailboxes.Select(x => x.OrganizationId).Distinct().Count(),
                    Code = Ok,
                    Success = true
                };
                scope.Complete();
            }
            return exMbxList;
          }

        public ExchangeMailboxReportListDto GetExchangeServerMailboxListReport(MailboxReportSearchDto search)
          {
             ExchangeMailboxReportListDto exMbxList;
            using (var scope = new UnitOfWorkScope())
            {
                var query = Mailboxes(new UnitOfWork(), search).OrderBy(x => x.DisplayName);
                var total = query.Count();
                var page = search.PageSize > 0 ? query.Skip(Math.Max(search.Page - 1, 0) * search.PageSize).Take(search.PageSize).ToList() : query.ToList();
                exMbxList = new ExchangeMailboxReportListDto
                {
                    Mailboxes = page.Select(x => new ExchangeMailboxReportDto { MailboxId = x.Id, DisplayName = x.DisplayName, EmailAddress = x.PrimarySmtpAddress, OrganizationId = x.OrganizationId }).ToList(),
                    TotalRecords = total,
                    Code = Ok,
                    Success = true
                };
                scope.Complete();
            }
            return exMbxList;
          }


      public ExchangeCustomReportDto SaveExchangeCustomReport(ExchangeCustomReportDto exchangeCustomReport)
        {
            ExchangeCustomReportDto report = null;

            var reportExist = IsReportNameExist(exchangeCustomReport.ReportName, exchangeCustomReport.CustomerId,0);
            if (reportExist)
            {
                return new ExchangeCustomReportDto()
                {
                    ErrorMessage = "A report of that name already exists",
                    Code = ((int)HttpStatusCode.Conflict).ToString(),
                    Success = false
                };
            }

                using (var scope = new UnitOfWorkScope())
                {
                    var addExReport = new ExchangeCustomReport()
                    {
                        Active = true,
                        AddedDate = DateTime.UtcNow,
                        CreatedBy = exchangeCustomReport.ApiUserId,
                        CustomerId = exchangeCustomReport.CustomerId,
                        ReportName = exchangeCustomReport.ReportName.Trim().Replace(" ", "-"),
                        ReportId = exchangeCustomReport.ReportId,
                    };

                    new UnitOfWork().Repository<ExchangeCustomReport>().Add(addExReport);
                    scope.Complete();
                    report = ToDto(addExReport);
                }
            return report;
        }


        public StatusDto UpdateExgCustomReport(ExchangeCustomReportDto exchangeCustomReport)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var reports = new UnitOfWork().Repository<ExchangeCustomReport>();
                var exReport = reports.Get(exchangeCustomReport.Id);
                if (exReport == null || exReport.IsDeleted)
                {
                    return new StatusDto() { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" };
                }
                exReport.ModifiedDate = DateTime.UtcNow;
                exReport.ModifiedBy = exchangeCustomReport.ApiUserId;
                exReport.Active = exchangeCustomReport.Active;

                reports.Update(exReport);
                scope.Complete();

                return new StatusDto()
                {
                    Message = "Report Updated Sucessfully",
                    Code = Ok,
                    Success = true
                };
            }
        }

        public ExchangeCustomReportsDto GetAllExchangeCustomReports(ExchangeCustomReportSearchDto exchangeCustomReport)
        {
            ExchangeCustomReportsDto allreports;
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<ExchangeCustomReport>().Where(x => !x.IsDeleted);
                if (exchangeCustomReport.UserId > 0)
                    query = query.Where(x => x.CustomerId == exchangeCustomReport.UserId);
                if (!string.IsNullOrEmpty(exchangeCustomReport.ReportName))
                    query = query.Where(x => x.ReportName.Contains(exchangeCustomReport.ReportName));
                var reports = query.OrderBy(x => x.ReportName).ToList();
                scope.Complete();
                allreports = new ExchangeCustomReportsDto { ExchangeCustomReports = reports.Select(ToDto).ToList(), TotalRecords = reports.Count, Code = Ok, Success = true };
            }

            return allreports;
        }

        /// <summary>The saved report's mailboxes, one record each.</summary>
        public ExchangeGenericReportListDto CreateGenericReport(int reportId)
        {
            ExchangeGenericReportListDto columnNames;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var report = uow.Repository<ExchangeCustomReport>().Get(reportId);
                if (report == null || report.IsDeleted)
                {
                    return new ExchangeGenericReportListDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" };
                }
                var organizationIds = uow.Repository<Organization>().Where(o => o.AddedBy == report.CustomerId || o.OwnerId == report.CustomerId).Select(o => o.Id).ToList();
                var records = uow.Repository<ExgMailbox>().Where(x => organizationIds.Contains(x.OrganizationId)).OrderBy(x => x.DisplayName).ToList()
                    .Select(x => new Dictionary<string, string> { { "DisplayName", x.DisplayName }, { "PrimarySmtpAddress", x.PrimarySmtpAddress }, { "MailboxType", x.MailboxType } }).ToList();
                scope.Complete();
                columnNames = new ExchangeGenericReportListDto { ReportName = report.ReportName, Records = records, RecordCount = records.Count, Code = Ok, Success = true };
            }
            return columnNames;
        }      
        
        public ExchangeCustomReportDto GetCustomReportDetails(int reportId)
        {
        ExchangeCustomReportDto exReportDetails;
            using (var scope = new UnitOfWorkScope())
            {
                var report = new UnitOfWork().Repository<ExchangeCustomReport>().Get(reportId);
                scope.Complete();
                exReportDetails = report == null || report.IsDeleted
                    ? new ExchangeCustomReportDto { Code = ((int)HttpStatusCode.NotFound).ToString(), ErrorMessage = "report not found" }
                    : ToDto(report);
            }
            return exReportDetails;
        }        
        
        public StatusDto DeleteCustomReport(int reportId,int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var updated = new UnitOfWork().Repository<ExchangeCustomReport>().Where(x => x.Id == reportId)
                    .Set(x => x.IsDeleted, true).Set(x => x.Active, false).Set(x => x.ModifiedDate, DateTime.UtcNow).Set(x => x.ModifiedBy, apiUserId).Update();
                scope.Complete();
                if (updated == 0)
                {
                    return new StatusDto() { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "report not found" };
                }
            }
            return new StatusDto() { Code = Ok, Success = true };
        }

        private bool IsReportNameExist(string reportName, long customerId,int exId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var name = (reportName ?? "").Trim().Replace(" ", "-");
                var report = new UnitOfWork().Repository<ExchangeCustomReport>().Where(x => x.ReportName == name && x.CustomerId == customerId && x.Id != exId && !x.IsDeleted).FirstOrDefault();
                scope.Complete();
                return report!=null;
            }
        }


        #endregion

        #region Message Tracking

        public MessageTrackingListDto GetExchangeMessageTrackingReport(
            ExchangeMessageTraceReportsSearchDto input)
        {
            var result = Exchange(input.OrganizationId)?.GetMessageTraceReport(new ExchangeMessageTraceReportsSearchPDto());
            return new MessageTrackingListDto { MessageTrackingList = new List<MessageTrackingDto>(), Code = Ok, Success = result != null };
        }
        
        

       public TrackingEventListDto GetMessageTracking(
            ExchangeMessageTraceSearchDto input)
        {
            var result = Exchange(input.OrganizationId)?.GetMessageTracking(new ExchangeMessageTraceSearchPDto());
            return new TrackingEventListDto { TrackingEvents = new List<TrackingEventDto>(), Code = Ok, Success = result != null };
        }
        
        #endregion

        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        private static IQueryable<ExgMailbox> Mailboxes(UnitOfWork uow, MailboxReportSearchDto search)
        {
            var query = uow.Repository<ExgMailbox>().AsQueryable();
            if (search.ServerRoleId > 0)
                query = query.Where(x => x.ServerRoleId == search.ServerRoleId);
            if (!string.IsNullOrEmpty(search.OrganizationName))
            {
                var ids = uow.Repository<Organization>().Where(o => o.SystemName == search.OrganizationName || o.DisplayName == search.OrganizationName).Select(o => o.Id).ToList();
                query = query.Where(x => ids.Contains(x.OrganizationId));
            }
            return query;
        }

        /// <summary>The Exchange endpoint of the organization's server role; null when it has none.</summary>
        private BRARENEX.Provisioning.Endpoints.Interfaces.IExchangeServerEndpoint Exchange(int organizationId)
        {
            int serverRoleId;
            using (var scope = new UnitOfWorkScope())
            {
                serverRoleId = new UnitOfWork().Repository<Organization>().Where(o => o.Id == organizationId).Select(o => o.ServerRoleId).FirstOrDefault();
                scope.Complete();
            }
            var server = serverRoleId > 0 ? ExgConfTransaction.ServerOf(serverRoleId) : null;
            return server == null ? null : (Endpoints ?? new EndpointsTransaction()).GetExchangeServerEndpoint(server.Ip);
        }

        private static ExchangeCustomReportDto ToDto(ExchangeCustomReport report)
        {
            return new ExchangeCustomReportDto
            {
                Id = report.Id,
                ReportId = report.ReportId,
                ReportName = report.ReportName,
                CustomerId = report.CustomerId,
                Active = report.Active,
                ApiUserId = report.CreatedBy,
                AddedDate = report.AddedDate,
                Code = Ok,
                Success = true
            };
        }
    }
}
