using System.Net;

namespace BRARENEX.Workflow.Apis.Models.Users
{
    /// <summary>The answer of a permission check: 200 or 403, and the caller's owner id in Code.</summary>
    public class UserPermissionResultDto
    {
        public bool HasPermission { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

        public string NoPermissionMessage { get; set; }

        public int Code { get; set; }
    }
}
