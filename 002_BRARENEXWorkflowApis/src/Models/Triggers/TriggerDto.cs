/*
 * Carries one trigger's definition (name, timing, command, target entity, organization scope,
 * server role, credentials, tags and disabled state) together with inherited StatusDto fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Runtime.Serialization;
namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerDto : StatusDto
    {
        public TriggerDto()
        {
        }

        public int TriggerId { get; set; }
        public string TriggerName { get; set; }
        public string TriggerAt { get; set; }
        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in Command instead of request validation
        /// rejecting it.
        /// </summary>
        [AllowHtml]
        public string Command { get; set; }
        public int TriggerEntityId { get; set; }
        public int OrganizationId { get; set; }
        public bool IsForAllOrganization { get; set; }
        public string EntityName { get; set; }
        public int ServerRoleId { get; set; }
        public string Administrator { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Serializers that honor IgnoreDataMember leave this out, so it does not travel in
        /// requests or responses.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        public bool IsDisabled { get; set; }
        public List<string> SelectedTags { get; set; }
        public string Flag { get; set; }
    }
}
