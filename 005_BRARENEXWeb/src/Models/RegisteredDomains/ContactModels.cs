/*
 * View models for listing, searching and copying domain contacts, plus the result of creating one,
 * all built on shared pagination, template and status bases. The search and copy models each
 * expose a Tld property that is only an alias for an id field, so either name fills the same
 * value.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    public class ContactsModel : PaginationModel
    {
        public IList<string> Contacts { get; set; }
        public IList<DomainContactModel> ContactsWithDetails { get; set; }
        public int TotalRecords { get; set; }
    }

    public class DomainContactSearchModel : PaginationModel
    {
        public string Handle { get; set; }
        public string RegistrantName { get; set; }
        /// <summary>
        /// As an int this is 0 whenever the request supplies neither TldId nor Tld.
        /// </summary>
        public int TldId { get; set; }

        /// <summary>
        /// Tld reads and writes TldId, so both names share one stored value.
        /// </summary>
        public int Tld { get => TldId; set => TldId = value; }

        public string ContactId { get; set; }
    }

    public class CopyContactModel : TemplateModel
    {
        public int NewTldId { get; set; }
        public int ExistingTldId { get; set; }
        public string ContactId { get; set; }
        public string RegistrantName { get; set; }

        /// <summary>
        /// Tld aliases ExistingTldId, the source TLD, not NewTldId.
        /// </summary>
        public int Tld { get => ExistingTldId; set => ExistingTldId = value; }

        public string Handle { get; set; }

        public List<System.Web.Mvc.SelectListItem> TldSelectListItems { get; set; }

        public string NewContactId { get; set; }
    }


    public class ContactCreationResultModel : StatusModel
    {
        public string Handle { get; set; }
    }
}
