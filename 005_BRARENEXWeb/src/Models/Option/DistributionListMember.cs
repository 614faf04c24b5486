namespace BRARENEX.Web.Models.Option
{
    /// <summary>Which recipients a dynamic list's rule takes in (the rules form's first choice).</summary>
    public enum DistributionListMember
    {
        AllRecipient,
        SelectedRecipient
    }
}
