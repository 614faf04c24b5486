namespace BRARENEX.Workflow.Apis.Tool.Apis
{
    /// <summary>
    /// What an action checks before its transaction runs: the rights themselves are checked by
    /// ValidateRights, so BaseController.IsValidated refuses an invalid model.
    /// </summary>
    public class ValidationContext
    {
        public string Action { get; set; }
        public int ControlValue { get; set; }
        public string ResourceName { get; set; }
        public string ControllerName { get; set; }
        public bool IsModelStateValid { get; set; }
    }
}
