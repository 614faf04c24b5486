namespace BRARENEX.Web.Views.Shared
{
    /// <summary>One option of a combo box that a page fills from a JSON action.</summary>
    public class AyncComboboxDataOptionModel
    {
        public string Text { get; set; }

        public string Value { get; set; }
    }
}
