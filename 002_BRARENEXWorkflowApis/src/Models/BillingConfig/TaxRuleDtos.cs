using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BillingConfig
{
    /// <summary>
    /// A tax of an owner: Rate percent on what its customers of State (every state when empty)
    /// are billed. TaxRate is the rate as text.
    /// </summary>
    public class TaxRuleDto : StatusDto
    {
        public int TaxRuleId { get; set; }
        [Required]
        public string TaxRuleName { get; set; }
        public string TaxName { get { return TaxRuleName; } }
        public string TaxDescription { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        [Range(0, 100)]
        public decimal Rate { get; set; }
        public string TaxRate { get; set; }
        public int OwnerId { get; set; }
        public bool IsDefaultCheckbox { get; set; }
    }

    public class TaxRulesDto : StatusDto
    {
        public IEnumerable<TaxRuleDto> TaxRuleList { get; set; } = new List<TaxRuleDto>();
    }
    /// <summary>The tax rules assigned to entities of one type (TaxRules: one a rule and entity).</summary>
    public class TaxAssignmentsDto : StatusDto
    {
        public List<TaxAssignmentDto> TaxRules { get; set; } = new List<TaxAssignmentDto>();
    }

    public class TaxAssignmentDto
    {
        public int TaxRuleId { get; set; }
        public int EntityId { get; set; }
        public int EntityType { get; set; }
    }

    /// <summary>An assigned tax as the order mails show it.</summary>
    public class AssignedTaxDto
    {
        public int TaxRuleId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Transactions.TaxRule.TaxRuleType RuleType { get; set; }
        public decimal AmountFixed { get; set; }
        public decimal Percent { get; set; }
    }
}
