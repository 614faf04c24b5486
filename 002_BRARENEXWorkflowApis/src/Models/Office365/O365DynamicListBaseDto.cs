/*
 * Base shape for a dynamic list, inherited by O365DynamicListDto; it adds to StatusDto the list
 * id, a required name and address, organization and server ids marked NonZero, and owner, resource
 * and OU fields.
 */
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365DynamicListBaseDto : StatusDto
    {
        #region Public properties

        public int Id { get; set; }
        /// <summary>
        /// For strings, DataAnnotations Required fails on null, empty or whitespace-only text,
        /// because AllowEmptyStrings is left false.
        /// </summary>
        [Required(ErrorMessage = "Display Name is required.")]
        public string DisplayName { get; set; }
        [Required(ErrorMessage = "Email Address is required.")]
        public string EmailAddress { get; set; }
        [NonZero(ErrorMessage = "Organization is required.")]
        public int OrganizationId { get; set; }
        [NonZero(ErrorMessage = "Server typeis required.")]
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public int CResourceId { get; set; }
        public string SubOU { get; set; }

        public string OrganizationMSOLId { get; set; }
        public string OrganizationName { get; set; }
        #endregion

    }
}
