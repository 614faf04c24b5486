using System;

namespace BRARENEX.Workflow.Apis.Internals
{
    public static class ValidateHelper
    {
        /// <summary>Refuses a route that this version does not serve.</summary>
        public static void ThrowNotImplementedException()
        {
            throw new NotImplementedException();
        }
    }
}
