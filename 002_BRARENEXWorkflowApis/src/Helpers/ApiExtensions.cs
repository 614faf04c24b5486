using System;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>Whether a piece of work ran, and the reason when it did not.</summary>
    public class ApiResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }

    public static class ApiExtensions
    {
        /// <summary>Runs the work; an exception it throws is answered as a failed result with its message.</summary>
        public static ApiResult Execute(Action work)
        {
            try
            {
                work();
                return new ApiResult { Success = true };
            }
            catch (Exception ex)
            {
                return new ApiResult { Success = false, Message = ex.Message };
            }
        }
    }
}
