namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Outcome of an API call, as the API's StatusDto reports it.
    /// </summary>
    public class StatusModel
    {
        public int Code { get; set; }

        public bool IsSuccessful { get; set; }

        public string Message { get; set; }
    }
}
