/*
 * Carries the settings of one conferencing policy, built on TemplateModel. Name is the one
 * required value, and its validation message takes "manage-scp" and "name-req" as its arguments.
 * PolicyName and ActionType read and write Name itself, and ServerRoleId reads and writes
 * SkypeServerRoleId, so each pair is one stored value under two names. Most settings are booleans
 * that start false, while AllowIPAudioVideo and EnableAppDesktopSharing are free strings.
 */
#region references

using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

using System.Xml.XPath;
using BRARENEX.Common.Helpers;

using Newtonsoft.Json;
using BRARENEX.Common.Constants;

using System.Xml.Serialization;



using System.Web.Mvc;

#endregion

namespace BRARENEX.Web.Models.Skype
{
    public class ConferencingPolicyModel : TemplateModel
    {
        #region Properties

        public int SkypeServerRoleId { get; set; }

        [LocalizedRequired("manage-scp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        /// <summary>
        /// Both aliases write to Name, so when PolicyName and ActionType are each set, the one set
        /// last wins and the other is overwritten.
        /// </summary>
        public string ActionType { get => Name; set => Name = value; }
        /// <summary>
        /// Setting ServerRoleId changes SkypeServerRoleId, and reading either returns the same
        /// number.
        /// </summary>
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }

        public string Description { get; set; }

        /// <summary>
        /// An int with no range check here, so a model built without a value holds 0.
        /// </summary>
        public int MaxMeetingSize { get; set; }

        public bool AllowAnonymousParticipantsInMeetings { get; set; }

        public bool AllowConferenceRecording { get; set; }

        public bool AllowExternalUsersToRecordMeeting { get; set; }
        
        public bool AllowIPAudio { get; set; }

        public bool AllowIPVideo { get; set; }

        /// <summary>
        /// Kept as a string beside the AllowIPAudio and AllowIPVideo flags; nothing in this class
        /// keeps the three in step.
        /// </summary>
        public string AllowIPAudioVideo { get; set; }
        
        public bool EnableDialInConferencing { get; set; }

        public bool AllowAnonymousUsersToDialOut { get; set; }

        public bool AllowNonEnterpriseVoiceUsersToDialOut { get; set; }

        public bool AllowMultiView { get; set; }

        public bool EnableDataCollaboration { get; set; }

        public bool AllowExternalUsersToSaveContent { get; set; }

        public bool EnableFileTransfer { get; set; }

        public bool AllowAnnotations { get; set; }

        public bool DisablePowerPointAnnotations { get; set; }

        public bool AllowPolls { get; set; }

        public bool AllowQandA { get; set; }

        public bool AllowUserToScheduleMeetingsWithAppSharing { get; set; }

        public bool AllowParticipantControl { get; set; }

        public bool AllowExternalUserControl { get; set; }

        /// <summary>
        /// A string, unlike the boolean sharing flags around it, so its allowed values are not
        /// limited by this class.
        /// </summary>
        public string EnableAppDesktopSharing { get; set; }
        
        public bool EnableP2PFileTransfer { get; set; }

        public bool EnableP2PRecording { get; set; }
        
        public bool EnableMultiViewJoin { get; set; }
        #endregion
    }
}
