/*
 * Request for a generic report: a command string plus field name and value pairs, on top of
 * inherited Exchange settings.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeGenericReportArgumentsDto
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
    }

    public class ExchangeGenericReportInputDto : ExchangeSettingsDto
    {
        public string Command { get; set; }

        /// <summary>
        /// Pairs of FieldName and FieldValue strings, in list order.
        /// </summary>
        public IList<ExchangeGenericReportArgumentsDto> ExchangeCustomReportOutputFields { get; set; }
    }
}
