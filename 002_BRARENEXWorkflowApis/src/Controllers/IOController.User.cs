using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Controllers
{
    public partial class IOController
    {
        /// <summary>The signed-in user AuthenticateAttribute set on the request.</summary>
        private UserDto ApiUser => Request.GetApiUser();
    }
}
