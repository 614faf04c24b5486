using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Holds only the import request name.
    /// </summary>
    public class ExgMbPstFileImportDetailsDto
    {
        public string RequestNameGuid { get; set; }
    }
}
