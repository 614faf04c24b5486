/*
 * Carries one meeting configuration for a server role: the role and server ids, name, lobby and
 * presenter settings, branding URLs, footer text and join launcher URL. Required and NonZero
 * attributes drive validation, and JSON-ignored aliases expose some values under a second
 * spelling.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    public class MeetingConfigurationDto : StatusDto
    {
        [NonZero]
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// An alias with no storage of its own that reads and writes SkypeServerRoleId. Newtonsoft
        /// skips it, so JSON carries the id only once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public int ServerId { get; set; }
        [Required]
        public string Name { get; set; }
        public bool PstnCallersBypassLobby { get; set; }
        public string DesignateAsPresenter { get; set; }
        public bool AssignedConferenceTypeByDefault { get; set; }
        public bool AdmitAnonymousUsersByDefault { get; set; }
        public string LogoURL { get; set; }
        public string HelpURL { get; set; }
        public string LegalURL { get; set; }
        public string CustomFooterText { get; set; }
        public string Description { get; set; }
        public string JoinLauncherUrl { get; set; }

        /// <summary>The URLs under the names the server's shell commands use.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string LogoUrl { get => LogoURL; set => LogoURL = value; }
        /// <summary>
        /// Like LogoUrl, this alias writes through to the upper-case property, so setting HelpUrl
        /// changes HelpURL.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string HelpUrl { get => HelpURL; set => HelpURL = value; }
        [Newtonsoft.Json.JsonIgnore]
        public string LegalUrl { get => LegalURL; set => LegalURL = value; }
    }
}
