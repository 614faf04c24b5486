/*
 * Pairs one control value with a flag for whether it's enabled.
 */
namespace BRARENEX.Web.Models.Shared
{
    public class ControlValueModel
    {
        public string Value { get; set; }

        public bool IsEnabled { get; set; }
    }
}
