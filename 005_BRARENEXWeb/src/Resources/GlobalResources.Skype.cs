/*
 * Exposes the Skype for Business caption keys as static properties on the partial GlobalResources
 * class. Each getter passes its own name to the Caption delegate that the other half of the class
 * builds, so the lookup runs again on every read. ResourceHelpers<T> does the same for any key,
 * using a delegate made from the name of T.
 */
using BRARENEX.Web.Common;

namespace Resources
{
    /// <summary>The Skype for Business pages' names of things: the "global." captions.</summary>
    public static partial class GlobalResources
    {
        /// <summary>
        /// Each key comes from nameof, so it is the property name exactly as spelled. Renaming a
        /// property here also changes the caption it reads, and PersistantChatPolicy and
        /// SkypeCandyLineURI look up those very spellings.
        /// </summary>
        public static string ArchivingPolicies => Caption(nameof(ArchivingPolicies));
        public static string ArchivingPolicy => Caption(nameof(ArchivingPolicy));
        public static string ChannelConferencingCallPolicies => Caption(nameof(ChannelConferencingCallPolicies));
        public static string ConferencingPolicies => Caption(nameof(ConferencingPolicies));
        public static string ConferencingPolicy => Caption(nameof(ConferencingPolicy));
        public static string DialPlanPolicies => Caption(nameof(DialPlanPolicies));
        public static string ExternalAccessPolicies => Caption(nameof(ExternalAccessPolicies));
        public static string ExternalAccessPolicy => Caption(nameof(ExternalAccessPolicy));
        public static string HostedVoiceMailPolicies => Caption(nameof(HostedVoiceMailPolicies));
        public static string LineUri => Caption(nameof(LineUri));
        public static string LocationPolicies => Caption(nameof(LocationPolicies));
        public static string LocationPolicy => Caption(nameof(LocationPolicy));
        public static string MeetingBroadcastPolicies => Caption(nameof(MeetingBroadcastPolicies));
        public static string MeetingConfiguration => Caption(nameof(MeetingConfiguration));
        public static string MeetingConfigurationPolicies => Caption(nameof(MeetingConfigurationPolicies));
        public static string MobilityPolicies => Caption(nameof(MobilityPolicies));
        public static string MobilityPolicy => Caption(nameof(MobilityPolicy));
        public static string PersistantChatPolicy => Caption(nameof(PersistantChatPolicy));
        public static string PinPolicies => Caption(nameof(PinPolicies));
        public static string PinPolicy => Caption(nameof(PinPolicy));
        public static string PresencePolicies => Caption(nameof(PresencePolicies));
        public static string Skype => Caption(nameof(Skype));
        public static string SkypeArchivingPolicy => Caption(nameof(SkypeArchivingPolicy));
        public static string SkypeCandyLineURI => Caption(nameof(SkypeCandyLineURI));
        public static string SkypeConferencingPolicy => Caption(nameof(SkypeConferencingPolicy));
        public static string SkypeDialPlanPolicy => Caption(nameof(SkypeDialPlanPolicy));
        public static string SkypeExternalAccessPolicy => Caption(nameof(SkypeExternalAccessPolicy));
        public static string SkypeFederatedDomains => Caption(nameof(SkypeFederatedDomains));
        public static string SkypeLocationPolicy => Caption(nameof(SkypeLocationPolicy));
        public static string SkypeMobilityPolicy => Caption(nameof(SkypeMobilityPolicy));
        public static string SkypePersistantChatPolicy => Caption(nameof(SkypePersistantChatPolicy));
        public static string SkypePinPolicy => Caption(nameof(SkypePinPolicy));
        public static string SkypePolicyProfile => Caption(nameof(SkypePolicyProfile));
        public static string SkypeServer => Caption(nameof(SkypeServer));
        public static string SkypeVoicePolicy => Caption(nameof(SkypeVoicePolicy));
        public static string SoftPhoneClientDataPolicies => Caption(nameof(SoftPhoneClientDataPolicies));
        public static string TeamsCallingPolicies => Caption(nameof(TeamsCallingPolicies));
        public static string VoicePolicy => Caption(nameof(VoicePolicy));
        public static string VoiceRoutingPolicies => Caption(nameof(VoiceRoutingPolicies));
    }

    /// <summary>The pages' result messages: the "ValidationMessageResources." captions.</summary>
    public class ValidationMessageResources
    {
    }

    /// <summary>The captions of the page named as the type T.</summary>
    public static class ResourceHelpers<T>
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so
        /// ResourceHelpers&lt;A&gt; and ResourceHelpers&lt;B&gt; each hold their own delegate. It
        /// is made the first time that closed type is used and reused after that. typeof(T).Name is
        /// the short name without a namespace, and for a generic T it carries the arity suffix,
        /// such as List`1.
        /// </summary>
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make(typeof(T).Name);

        /// <summary>
        /// Passes the key through unchanged with no check of its own, so the result for a null or
        /// unknown key depends on the delegate.
        /// </summary>
        public static string GeResources(string key) => Caption(key);
    }
}
