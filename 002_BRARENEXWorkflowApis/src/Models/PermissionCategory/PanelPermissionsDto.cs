/*
 * Describes a user's panel permissions as three lists of name and flag pairs, one list each for
 * input, output and print.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.PermissionCategory
{
    /// <summary>Named input, output and print permissions of a user, each answered with whether it is allocated.</summary>
    public class PanelPermissionsDto
    {
        public int UserId { get; set; }

        /// <summary>
        /// The lists have no initializer, so on a new instance each is null until it is set, and
        /// readers must allow for that.
        /// </summary>
        public List<PanelInputPermissionDto> Input { get; set; }

        public List<PanelOutputPermissionDto> Output { get; set; }

        public List<PanelPrintPermissionDto> Print { get; set; }
    }

    public class PanelInputPermissionDto
    {
        public string Input { get; set; }

        public bool Value { get; set; }
    }

    public class PanelOutputPermissionDto
    {
        public string Output { get; set; }

        public bool Value { get; set; }
    }

    public class PanelPrintPermissionDto
    {
        public string Print { get; set; }

        public bool Value { get; set; }
    }
}
