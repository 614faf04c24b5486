namespace BRARENEX.Web.Models.CustomField
{
    /// <summary>A custom field as the custom-field client answers it.</summary>
    public class CustomFieldClientModel : CustomFieldModel
    {
    }
}
