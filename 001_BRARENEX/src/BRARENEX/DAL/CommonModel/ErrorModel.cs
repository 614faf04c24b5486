using System.Net;

namespace BRARENEX.DAL.CommonModel
{
    /// <summary>An error answer: its status, message and the field it concerns.</summary>
    public class ErrorModel
    {
        public ErrorModel(HttpStatusCode statusCode, string message, string field)
        {
            StatusCode = (int)statusCode;
            Message = message;
            Field = field;
        }

        public int StatusCode { get; set; }
        public string Message { get; set; }
        public string Field { get; set; }
    }
}
