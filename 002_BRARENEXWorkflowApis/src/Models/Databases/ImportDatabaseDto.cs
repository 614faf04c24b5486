/*
 * Holds a request to import an existing database, with name, provider, instance, server role and
 * owning website. Validation attributes check the request's required values, and members marked
 * IgnoreDataMember are left out of serialized data.
 */
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class ImportDatabaseDto : StatusDto
    {
        /// <summary>
        /// Ignored by serialization, so it stays 0 unless code assigns it after binding.
        /// </summary>
        [IgnoreDataMember]
        public int DatabaseId { get; set; } = 0;

        public int OwnerId { get; set; } = 0;

        [Required]
        public string DatabaseName { get; set; }

        [Required]
        public string Provider { get; set; }

        public string DatabaseUserName { get; set; }

        public int WebsiteId { get; set; }

        public string WebsiteName { get; set; }

        [Required]
        public string InstanceName { get; set; }

        [NonZero]
        public int ServerRoleId { get; set; }

        /// <summary>
        /// Defaults to true, so UserName is only demanded when false is sent.
        /// </summary>
        public bool CreateForMe { get; set; } = true;
       
        /// <summary>
        /// The attribute's arguments tie this requirement to CreateForMe equalling false.
        /// </summary>
        [RequiredIf("CreateForMe", Operator.EqualTo, false, "10000000")]
        public string UserName { get; set; }

        /// <summary>
        /// Left out of serialized data like DatabaseId, so it keeps its 0 default unless code sets
        /// it.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; } = 0;
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }
}
