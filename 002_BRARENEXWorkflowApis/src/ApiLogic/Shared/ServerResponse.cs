using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.ApiLogic.Shared
{
    /// <summary>The body the VLAN routes answer with: success, message, value, errors, paging.</summary>
    public static class ServerResponse
    {
        public static object GetResponse(bool success, string message = null, object value = null, IList<string> errors = null, object paging = null)
        {
            return new { Success = success, Message = message, Value = value, Errors = errors, Paging = paging };
        }
    }
}
