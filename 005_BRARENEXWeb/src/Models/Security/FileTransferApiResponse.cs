using System.Net;

namespace BRARENEX.Web.Models.Security
{
    /// <summary>Whether a server's agent (its control service) answered.</summary>
    public class FileTransferApiResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
