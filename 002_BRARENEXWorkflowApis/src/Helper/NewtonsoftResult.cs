using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Workflow.Apis
{
    /// <summary>A result written as Json.NET serializes it, whatever formatter settings the response has.</summary>
    public class NewtonsoftResult : JRaw
    {
        public NewtonsoftResult(object value) : base(JsonConvert.SerializeObject(value))
        {
        }
    }
}
