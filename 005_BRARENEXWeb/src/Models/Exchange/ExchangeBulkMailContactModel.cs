/*
 * Holds one row of a bulk mail-contact upload: the contact's name, addresses, phones, company and
 * notes, plus flags and messages that record how the row fared.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;


namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeBulkMailContactModel : StatusModel
    {
        public string Name { get; set; }
        public string ExternalEmailAddress { get; set; }
        public string InternalEmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string BusinessPhone { get; set; }
        public string Fax { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string Notes { get; set; }
        public string WebPage { get; set; }
        public string Feasibility { get; set; }
        public string StatusMessage { get; set; }
        public string PlanId { get; set; }
        /// <summary>
        /// Starts true, so a contact counts as feasible until something sets it false, and a row
        /// that is never checked stays feasible.
        /// </summary>
        public bool Feasible { get; set; } = true;
        /// <summary>
        /// Also starts true, so a new instance reads as created unless it is set otherwise.
        /// </summary>
        public bool IsCreated { get; set; } = true;
        public string Company { get; set; }
        public int CResourceId { get; set; }

        public string ErrorMsg { get; set; }

        /// <summary>The contact's outside address, under the name the bulk pages group it by.</summary>
        public string EmailAddress { get => ExternalEmailAddress; set => ExternalEmailAddress = value; }
    }
}
