/*
 * Holds one key, flag and value triple as plain strings.
 */
namespace BRARENEX.Workflow.Apis.Models.Diagnostic
{
    public class GeneralDto
    {
        public string Key { get; set; }
        public string Flag { get; set; }
        public string Value { get; set; }
    }
}
