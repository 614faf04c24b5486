/*
 * One recipient filter condition, stored as three plain strings: field, operator, value.
 */
namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeRecipientFiltersDto
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
    }
}
