/*
 * Carries the Office 365 requests and answers: offers with prices and billing cycles, customer
 * searches and customer lists, partner profiles, organization transfers and a reseller
 * relationship link. It also carries the credentials of an Office 365 server role. The answer
 * types derive from StatusDto, so each carries a status next to its data; the search inputs do
 * not.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class Office365OfferDto : StatusDto
    {
        public string OfferId { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Price is a decimal, so amounts keep exact cents with no binary rounding.
        /// </summary>
        public decimal Price { get; set; }
        public string BillingCycle { get; set; }
    }

    public class Office365OffersDto : StatusDto
    {
        public string Category { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        /// <summary>
        /// The offer type is named in full because no using brings its namespace in; Offers has no
        /// initializer and is null until set.
        /// </summary>
        public List<BRARENEX.Workflow.Amazon.OffersService.Models.CustomerOfferDto> Offers { get; set; }
        public string OfferArea { get; set; }
        public string Region { get; set; }
    }

    public class Office365PfMailboxSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class GetO365CustomerDto
    {
        public int ServerRoleId { get; set; }
        /// <summary>
        /// SearchTerm and Search are two separate strings; this type neither merges nor checks them
        /// against each other.
        /// </summary>
        public string SearchTerm { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// CurrentPage and PageSize are plain ints with no initializer, so an input that leaves
        /// them out reads 0 for both.
        /// </summary>
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string Search { get; set; }
        public string AuthorizedUser { get; set; }
        public string AdminName { get; set; }
        public string AdminLicence { get; set; }
    }

    public class O365CustomerDto
    {
        public string CustomerMSOLId { get; set; }
        public string CompanyName { get; set; }
        public string DefaultDomain { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
    }

    public class O365CustomerListDto : StatusDto
    {
        public List<O365CustomerDto> Customers { get; set; }
    }

    public class Office365PartnerMpnProfileDto : StatusDto
    {
        public string MpnId { get; set; }
        public string PartnerName { get; set; }
    }

    public class Office365PartnerListDto : StatusDto
    {
        public List<Office365PartnerMpnProfileDto> Partners { get; set; }
    }

    public class TransferO365OrganizationResponseDto : StatusDto
    {
        public int OrganizationId { get; set; }
        /// <summary>
        /// Both the old and the new owner id are carried, so the answer shows who held the
        /// organization before the move and after it.
        /// </summary>
        public int OldOwnerId { get; set; }
        public int NewOwnerId { get; set; }
    }

    public class O365ResellerRelationshipUrlDto : StatusDto
    {
        public string Url { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Office365Skype
{
    /// <summary>The settings of an Office 365 server role (the partner account it signs in with).</summary>
    public class Office365ServerRole
    {
        /// <summary>
        /// The username and password are plain strings, held exactly as they are given.
        /// </summary>
        public string AdminCredentialUsername { get; set; }
        public string AdminCredentialPassword { get; set; }
    }
}
