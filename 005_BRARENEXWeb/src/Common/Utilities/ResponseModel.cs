namespace BRARENEX.Web.Common.Utilities
{
    /// <summary>An API call's answer as the mail-contact pages read it: its status code, what it gave, and its refusal.</summary>
    public class ResponseModel
    {
        public int Code { get; set; }

        public object Data { get; set; }

        public string Message { get; set; }
    }
}
