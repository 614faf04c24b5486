/*
 * One profile property's default value, with its required, disabled and visible flags, as listed
 * inside a settings template.
 */
namespace BRARENEX.Workflow.Apis.Models.UserProfile
{
    public class UserProfileSettingsDto
    {
        public int PropertyId { get; set; }
        public string PropertyName { get; set; }
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsVisible { get; set; }
    }
}
