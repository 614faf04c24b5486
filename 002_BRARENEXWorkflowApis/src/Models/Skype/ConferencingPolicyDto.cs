using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>
    /// One conferencing policy as exchanged by the service, with the shared status result inherited
    /// from StatusDto. Bool and int members default to false and 0 when a field is absent from the
    /// incoming data, so a missing value cannot be told apart from an explicit false or zero. Two
    /// members, AllowIPAudioVideo and EnableAppDesktopSharing, are strings rather than bools, so
    /// they can carry values beyond on and off and are null when absent.
    /// </summary>
    public class ConferencingPolicyDto : StatusDto
    {
        /// <summary>
        /// Server role this policy belongs to; defaults to 0 when not supplied, since an int cannot
        /// be null. Name and Description that follow are strings and stay null when absent.
        /// </summary>
        public int SkypeServerRoleId { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public int ServerId { get; set; }
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the AllowAnonymousParticipantsInMeetings.
        /// </summary>
        /// <value>The AllowAnonymousParticipantsInMeetings.</value>
        public bool AllowAnonymousParticipantsInMeetings { get; set; }
        /// <summary>
        /// Gets or sets the AllowConferenceRecording.
        /// </summary>
        /// <value>The AllowConferenceRecording.</value>
        public bool AllowConferenceRecording { get; set; }
        /// <summary>
        /// Gets or sets the AllowExternalUsersToRecordMeeting.
        /// </summary>
        /// <value>The AllowExternalUsersToRecordMeeting.</value>
        public bool AllowExternalUsersToRecordMeeting { get; set; }
        /// <summary>
        /// Gets or sets the MaxMeetingSize.
        /// </summary>
        /// <value>The MaxMeetingSize.</value>
        public int MaxMeetingSize { get; set; }
        /// <summary>
        /// Gets or sets the AllowIPAudio.
        /// </summary>
        /// <value>The AllowIPAudio.</value>
        public bool AllowIPAudio { get; set; }
        /// <summary>
        /// Gets or sets the AllowIPVideo.
        /// </summary>
        /// <value>The AllowIPVideo.</value>
        public bool AllowIPVideo { get; set; }
        /// <summary>
        /// Gets or sets the AllowIPAudioVideo.
        /// </summary>
        /// <value>The AllowIPAudioVideo.</value>
        public string AllowIPAudioVideo { get; set; }
        /// <summary>
        /// Gets or sets the EnableDialInConferencing.
        /// </summary>
        /// <value>The EnableDialInConferencing.</value>
        public bool EnableDialInConferencing { get; set; }
        /// <summary>
        /// Gets or sets the AllowAnonymousUsersToDialOut.
        /// </summary>
        /// <value>The AllowAnonymousUsersToDialOut.</value>
        public bool AllowAnonymousUsersToDialOut { get; set; }
        /// <summary>
        /// Gets or sets the AllowNonEnterpriseVoiceUsersToDialOut.
        /// </summary>
        /// <value>The AllowNonEnterpriseVoiceUsersToDialOut.</value>
        public bool AllowNonEnterpriseVoiceUsersToDialOut { get; set; }
        /// <summary>
        /// Gets or sets the AllowMultiView.
        /// </summary>
        /// <value>The AllowMultiView.</value>
        public bool AllowMultiView { get; set; }
        /// <summary>
        /// Gets or sets the EnableDataCollaboration.
        /// </summary>
        /// <value>The EnableDataCollaboration.</value>
        public bool EnableDataCollaboration { get; set; }
        /// <summary>
        /// Gets or sets the AllowExternalUsersToSaveContent.
        /// </summary>
        /// <value>The AllowExternalUsersToSaveContent.</value>
        public bool AllowExternalUsersToSaveContent { get; set; }
        /// <summary>
        /// Gets or sets the EnableFileTransfer.
        /// </summary>
        /// <value>The EnableFileTransfer.</value>
        public bool EnableFileTransfer { get; set; }
        /// <summary>
        /// Gets or sets the AllowAnnotations.
        /// </summary>
        /// <value>The AllowAnnotations.</value>
        public bool AllowAnnotations { get; set; }
        /// <summary>
        /// Gets or sets the DisablePowerPointAnnotations.
        /// </summary>
        /// <value>The DisablePowerPointAnnotations.</value>
        public bool DisablePowerPointAnnotations { get; set; }
        /// <summary>
        /// Gets or sets the AllowPolls.
        /// </summary>
        /// <value>The AllowPolls.</value>
        public bool AllowPolls { get; set; }
        /// <summary>
        /// Gets or sets the AllowQandA.
        /// </summary>
        /// <value>The AllowQandA.</value>
        public bool AllowQandA { get; set; }
        /// <summary>
        /// Gets or sets the AllowUserToScheduleMeetingsWithAppSharing.
        /// </summary>
        /// <value>The AllowUserToScheduleMeetingsWithAppSharing.</value>
        public bool AllowUserToScheduleMeetingsWithAppSharing { get; set; }
        /// <summary>
        /// Gets or sets the AllowParticipantControl.
        /// </summary>
        /// <value>The AllowParticipantControl.</value>
        public bool AllowParticipantControl { get; set; }
        /// <summary>
        /// Gets or sets the AllowExternalUserControl.
        /// </summary>
        /// <value>The AllowExternalUserControl.</value>
        public bool AllowExternalUserControl { get; set; }
        /// <summary>
        /// Gets or sets the EnableAppDesktopSharing.
        /// </summary>
        /// <value>The EnableAppDesktopSharing.</value>
        public string EnableAppDesktopSharing { get; set; }
        /// <summary>
        /// Gets or sets the EnableP2PFileTransfer.
        /// </summary>
        /// <value>The EnableP2PFileTransfer.</value>
        public bool EnableP2PFileTransfer { get; set; }
        /// <summary>
        /// Gets or sets the EnableP2PRecording.
        /// </summary>
        /// <value>The EnableP2PRecording.</value>
        public bool EnableP2PRecording { get; set; }
        /// <summary>
        /// Gets or sets the EnableMultiViewJoin.
        /// </summary>
        /// <value>The EnableMultiViewJoin.</value>
        public bool EnableMultiViewJoin { get; set; }
    }
}
