/*
 * Carries the same fields as O365DynamicListBaseDto but derives directly from StatusDto, and none
 * of its own properties carry validation attributes, so its fields may be left empty.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Web;
namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365DynamicListInfoDto : StatusDto
    {
        #region Public properties

        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public int CResourceId { get; set; }
        public string SubOU { get; set; }

        public string OrganizationMSOLId { get; set; }
        public string OrganizationName { get; set; }
        #endregion
    }
}
