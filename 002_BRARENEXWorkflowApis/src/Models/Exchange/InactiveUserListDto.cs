using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class InactiveUserListDto:StatusDto
    {
        /// <summary>
        /// Null unless set; callers should handle a missing list as well as an empty one.
        /// </summary>
        public List<InactiveUserDto> InactiveUser { get; set; }
    }

    /// <summary>
    /// LastLogonTime is kept as a string, so no date parsing or format is enforced here.
    /// </summary>
    public class InactiveUserDto
    {
        /// <summary>
        /// Gets or sets DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets UserEmailAddress
        /// </summary>
        public string UserEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets LastLogonTime
        /// </summary>
        public string LastLogonTime { get; set; }
    }
}
