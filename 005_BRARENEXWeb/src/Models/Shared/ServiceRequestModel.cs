namespace BRARENEX.Web.Models.Shared
{
    /// <summary>What a call of the older clients carries (the id or object it is about).</summary>
    public class ServiceRequestModel
    {
        public object RequestObj { get; set; }
    }
}
