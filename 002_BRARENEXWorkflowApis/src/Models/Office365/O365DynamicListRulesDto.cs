namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>
    /// The filter criteria and the advanced settings of a dynamic distribution list
    /// (O365DynamicListDto.Rules and AdvProp): nothing reads their members yet, so they hold none.
    /// </summary>
    public class O365DynamicListRulesDto
    {
    }

    public class O365DynamicListAdvPropDto
    {
    }
}
