/*
 * Serves the Active Directory page messages as static properties. Each property looks up its own
 * name through one delegate, so every read goes to the localizer again instead of returning a
 * stored string.
 */
using BRARENEX.Web.Common;

namespace Resources
{
    /// <summary>The messages of the Active Directory pages: the "messages." captions of Captions.resx.</summary>
    public static class Messages
    {
        /// <summary>
        /// Made once, with the "messages" name, when the class is first used. It is private, so
        /// callers reach these captions only through the properties below.
        /// </summary>
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make("messages");

        /// <summary>
        /// The key is the property name exactly as written, through nameof, so renaming a property
        /// such as ADTrustDelete switches it to a different key. Two properties can never share a
        /// key, because member names in a class are unique.
        /// </summary>
        public static string Errors => Caption(nameof(Errors));
        public static string ADTrustAdded => Caption(nameof(ADTrustAdded));
        public static string ADTrustUpdated => Caption(nameof(ADTrustUpdated));
        public static string ADTrustDelete => Caption(nameof(ADTrustDelete));
        public static string TrustValidationError => Caption(nameof(TrustValidationError));
        public static string ActiveDirectoryTrustOrgUpdated => Caption(nameof(ActiveDirectoryTrustOrgUpdated));
        public static string OrganizationActiveDirectoryTrust => Caption(nameof(OrganizationActiveDirectoryTrust));
        public static string OrganizationSaved => Caption(nameof(OrganizationSaved));
        public static string OrganizationEditSaved => Caption(nameof(OrganizationEditSaved));
        public static string OrganizationDeleted => Caption(nameof(OrganizationDeleted));
        public static string SubOrganizationSaved => Caption(nameof(SubOrganizationSaved));
        public static string SubOrganizationEditSaved => Caption(nameof(SubOrganizationEditSaved));
        public static string SubOuDeleted => Caption(nameof(SubOuDeleted));
        public static string SourceTargetOuValidationError => Caption(nameof(SourceTargetOuValidationError));
        public static string InfoUpdated => Caption(nameof(InfoUpdated));
        public static string UserInfoUpdated => Caption(nameof(UserInfoUpdated));
        public static string ServerInfoUpdated => Caption(nameof(ServerInfoUpdated));
        public static string GroupInfoUpdated => Caption(nameof(GroupInfoUpdated));
        public static string MemberOfUpdate => Caption(nameof(MemberOfUpdate));
        public static string GroupAdministratorUpdate => Caption(nameof(GroupAdministratorUpdate));
        public static string UpdatedGroupMembers => Caption(nameof(UpdatedGroupMembers));
        public static string OrganizationSuffixSaved => Caption(nameof(OrganizationSuffixSaved));
        public static string OrganizationSuffixRemoved => Caption(nameof(OrganizationSuffixRemoved));
    }
}
