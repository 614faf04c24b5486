using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Helper;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    /// <summary>Who a request acts for, as its Authorization header signed it in.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ConditionalAccessAttribute : Attribute
    {
        /// <summary>The id of the signed-in user of the request (0 when none).</summary>
        public static int GetApiUserIdFromHeader(HttpRequestMessage request) => request.GetApiUser()?.UserId ?? 0;

        /// <summary>The role and owner the signed-in user's API rights come from.</summary>
        public static Dictionary<string, int> GetRackspaceApiPermissions(HttpRequestMessage request)
        {
            var user = request.GetApiUser();
            return user == null ? new Dictionary<string, int>() : new Dictionary<string, int> { { "RoleId", user.RoleId }, { "OwnerId", user.OwnerId } };
        }
    }
}
