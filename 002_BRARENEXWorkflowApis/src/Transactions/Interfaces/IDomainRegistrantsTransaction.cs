using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for domain registrant configuration, activation and privacy settings.
    /// </summary>
    public interface IDomainRegistrantsTransaction
    {
        DomainRegistrantsDto GetAllDomainRegistrants(DomainRegistrantSearchDto searchDto);

        /// <summary>
        /// ishost chooses between host-level and user-level configuration.
        /// </summary>
        DomainRegistrantConfigurationsDto GetDomainRegistrantConfiguration(DomainRegistrantSearchDto searchDto, bool ishost);

        DomainRegistrantConfigurationDto AddDomainRegistrantConfiguration(DomainRegistrantConfigurationDto inputDto);

        StatusDto ActivateDeActivateRegistrant(DomainRegistrantEnableDisableDto inputDto);

        DomainRegistrantPrivacyDto SetDomainPrivacy(DomainRegistrantPrivacyDto privacyDto);

        DomainRegistrantPrivacyDto GetDomainPrivacySettings(DomainRegistrantPrivacySearchDto searchDto);

        /// <summary>
        /// Delete records which API user requested it.
        /// </summary>
        StatusDto DeleteRegistrant(int registrantId, int apiUserId);

        /// <summary>
        /// Tells whether the user's registrant uses the host settings instead of its own.
        /// </summary>
        bool IsUseHostSettings(int userId, int domainRegId);
    }
}
