/*
 * Names a website object under BasePath and the access to set on it, defaulting to both read and
 * write.
 */
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WebsitePermDto
    {
        [Required]
        public string ObjectName { get; set; }
        public string BasePath { get; set; }
        public bool Read { get; set; } = true;
        public bool Write { get; set; } = true;
    }
}
