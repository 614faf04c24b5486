using System.Collections.Generic;
using BRARENEX.Web.Models.Fantas;

namespace BRARENEX.Models
{
    /// <summary>The checks of one operation: it succeeds while none of them has failed.</summary>
    public class OperationStatusModel
    {
        public string OperationName { get; set; }
        public List<string> Errors { get; } = new List<string>();
        public bool Success => Errors.Count == 0;

        public void AddOperationStatus(OperationResult result)
        {
            if (!result.IsSuccess) Errors.Add(result.SystemError);
        }

        public void AddError(string error) => Errors.Add(error);
    }
}
