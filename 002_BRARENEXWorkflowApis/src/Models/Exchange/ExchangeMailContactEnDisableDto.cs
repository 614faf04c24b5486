using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailContactEnDisableDto
    {
        public ExchangeMailContactEnDisableDto()
        {
        }
        
        /// <summary>
        /// Zero is rejected by validation, so a default-valued id never reaches the handler.
        /// </summary>
        [NonZero]
        public int ExchangeMailContactId { get; set; }

        /// <summary>
        /// Defaults to true: omitting the flag disables the contact.
        /// </summary>
        public bool IsDisabled { get; set; } = true;

        /// <summary>"enable" or "disable", the organization of the contact, and whether Teams is turned on or off with it.</summary>
        public string EnableDisbaleFlag { get; set; }
        public int OrganizationID { get; set; }
        public int TeamsEnableFlag { get; set; }
        public int TeamsDisableFlag { get; set; }
    }
}
