/*
 * Holds an ActiveSync switch, on by default, and a policy name that starts empty, alongside the
 * shared template model's fields.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgActiveSyncModel : TemplateModel
    {
        public bool ActiveSync { get; set; } = true;
        public string ActiveSyncPolicy { get; set; } = "";
    }

}
