using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Reporting Exchange Server
    /// </summary>
    public interface IExchangeServerReportTransaction
    {
        /// <summary>
        /// The stats report and the list report take the same search DTO but return different
        /// shapes.
        /// </summary>
        MailboxStatsReportDto GetExchangeServerMailboxStatsReport(MailboxReportSearchDto search);
        ExchangeMailboxReportListDto GetExchangeServerMailboxListReport(MailboxReportSearchDto search);

        /// <summary>
        /// Adds a Custom Report to the database
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ExchangeCustomReportDto SaveExchangeCustomReport(ExchangeCustomReportDto input);

        /// <summary>
        /// Lists All Custom Report
        /// </summary>
        /// <param name="exchangeCustomReport"> To Search</param>
        /// <returns></returns>
        ExchangeCustomReportsDto GetAllExchangeCustomReports(ExchangeCustomReportSearchDto exchangeCustomReport);

        /// <summary>
        /// Get Customer Report Details
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        ExchangeCustomReportDto GetCustomReportDetails(int reportId);

        /// <summary>
        /// Generates Custom Report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns></returns>
        ExchangeGenericReportListDto CreateGenericReport(int reportId);

        /// <summary>
        /// Delete Custom Report
        /// </summary>
        StatusDto DeleteCustomReport(int reportId, int apiUserId);

        /// <summary>
        /// Update Custom Report
        /// </summary>
        /// <param name="exgReportDto"></param>
        /// <returns></returns>
        StatusDto UpdateExgCustomReport(ExchangeCustomReportDto exgReportDto);

        /// <summary>
        /// The trace report search and single message tracking use different search DTOs.
        /// </summary>
        MessageTrackingListDto GetExchangeMessageTrackingReport(ExchangeMessageTraceReportsSearchDto input);

        TrackingEventListDto GetMessageTracking(ExchangeMessageTraceSearchDto input);


    }
}
