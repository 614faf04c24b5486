namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>The page a search asks for.</summary>
    public class PaginationDto
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}
