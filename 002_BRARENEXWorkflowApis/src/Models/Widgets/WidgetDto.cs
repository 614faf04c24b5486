namespace BRARENEX.Workflow.Apis.Models.Widgets
{
    /// <summary>A widget of the panel and whether it is on.</summary>
    public class WidgetDto
    {
        public int WidgetID { get; set; }
        public string WidgetName { get; set; }
        public bool WidgetState { get; set; }
    }
}
