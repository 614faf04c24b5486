namespace BRARENEX.Web.Models.Reports
{
    /// <summary>What a user consumes of a resource.</summary>
    public class ResourceModel
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string ResourceName { get; set; }
        public double TotalSize { get; set; }
        public double Consumed { get; set; }
    }
}
