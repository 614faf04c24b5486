using System.Collections.Generic;
using System.Linq;
using System.Web.Http.ModelBinding;

namespace BRARENEX.Workflow.Apis.Extensions
{
    public static class ModelStateExtensions
    {
        /// <summary>The error messages of the model state, one a line.</summary>
        public static List<string> GetErrorsList(this ModelStateDictionary modelState)
        {
            return modelState.Values.SelectMany(v => v.Errors).Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage).ToList();
        }
    }
}
