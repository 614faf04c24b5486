/*
 * Declares domain registrant management: listing, configurations, activation, privacy settings,
 * deletion, dependency checks, adding registrants, and contact calls at the registrar. Several
 * operations come in two forms, one driven by search or input DTOs and one keyed by registrantId.
 * GetDomainRegistrantConfiguration and the privacy pair are examples.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IDomainRegistrantsTransaction
    {
        DomainRegistrantsDto GetAllDomainRegistrants(DomainRegistrantSearchDto searchDto);

        DomainRegistrantConfigurationsDto GetDomainRegistrantConfiguration(DomainRegistrantSearchDto searchDto, bool ishost);

        DomainRegistrantConfigurationDto AddDomainRegistrantConfiguration(DomainRegistrantConfigurationDto inputDto);

        StatusDto ActivateDeActivateRegistrant(DomainRegistrantEnableDisableDto inputDto);

        DomainRegistrantPrivacyDto SetDomainPrivacy(DomainRegistrantPrivacyDto privacyDto);

        DomainRegistrantPrivacyDto GetDomainPrivacySettings(DomainRegistrantPrivacySearchDto searchDto);

        StatusDto DeleteRegistrant(int registrantId, int apiUserId);

        bool IsUseHostSettings(int userId, int domainRegId);

        /// <summary>
        /// Takes the HTTP request, a user permissions transaction and apiUserId, and answers with a
        /// bool.
        /// </summary>
        bool IsCallerAuthorized(HttpRequestMessage request, IUserPermissionsTransaction userPermissionsTransaction, int apiUserId);
        StatusDto DeleteDomainRegistrant(int registrantId);
        DomainRegistrantDto GetDomainRegistrant(int registrantId);
        /// <summary>
        /// Looks up by registrant name, domain name, registrant id and API user together.
        /// </summary>
        DomainRegistrantDto GetDomainRegistrant(string registrantName, string domainName, int registrantId, int apiUserId);
        DomainRegistrantDto GetDomainRegistrantById(int registrantId);
        DomainRegistrantDto GetDomainRegistrantByName(ApiUserContext user);
        DomainRegistrantsDto GetDomainRegistrants(DomainRegistrantSearchDto searchDto);
        /// <summary>
        /// Returns the dependencies as a DTO. HasNoDependencies takes that DTO and reduces it to a
        /// bool, so CheckDependencies supplies its input.
        /// </summary>
        DomainRegistrantDependenciesDto CheckDependencies(int registrantId);
        bool HasNoDependencies(DomainRegistrantDependenciesDto dependencies);
        StatusDto DisableDomainRegistrant(int registrantId);
        DomainRegistrantConfigurationsDto GetDomainRegistrantConfiguration(int registrantId, DomainRegistrantSearchDto searchDto);
        DomainRegistrantConfigurationDto AddConfiguration(DomainRegistrantConfigurationDto input);
        DomainRegistrantPrivacyDto SetPrivacy(DomainRegistrantPrivacyDto input);
        DomainRegistrantPrivacyDto GetDomainRegistrantPrivacy(int registrantId, DomainRegistrantPrivacySearchDto searchDto);
        /// <summary>
        /// Returns a tuple of a result status enum, a string and a list of registrants, rather than
        /// a single DTO.
        /// </summary>
        Tuple<Enums.AddDomainRegistrantResultStatus, string, List<DomainRegistrantDto>> AddDomainRegistrant(Models.DomainRegistrations.AddDomainRegistrationsDto input, ApiUserContext user);

        /// <summary>The contacts of the registrant named registrantName, at its registrar.</summary>
        ProcessResultDto CreateContact(string registrantName, DomainContactDto input);
        ProcessResultDto UpdateContact(string registrantName, DomainContactDto input);
        /// <summary>
        /// Both listing calls take the same search DTO, and one of them is named for returning
        /// details as well.
        /// </summary>
        ProcessResultDto GetAllContacts(string registrantName, DomainContactSearchDto input);
        ProcessResultDto GetAllContactsWithDetails(string registrantName, DomainContactSearchDto input);
        /// <summary>
        /// The calls for a single contact name it by handle.
        /// </summary>
        ProcessResultDto GetContactsDetails(string registrantName, string handle);
        ProcessResultDto DeleteContact(string registrantName, string handle);
        ProcessResultDto CopyContact(string registrantName, CopyContactDto input);
    }
}
