/*
 * Holds the details of one directory object: its DN, canonical name, class, created and modified
 * times kept as strings, protection flag and update sequence numbers.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdObjectDetailsModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string ObjectDn { get; set; }
        public string CanonicalName { get; set; }
        public string Class { get; set; }
        public string Created { get; set; }
        public string Modified { get; set; }
        public bool Protection { get; set; }
        public UpdateSequenceNumbers SequenceNumbers { get; set; }
    }
}
