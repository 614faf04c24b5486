/*
 * Holds one contact row of a bulk mail-contact request: the name, address and phone fields the
 * caller sends, plus outcome fields (Feasible, IsCreated, StatusMessage, ErrorMsg) that are filled
 * in as the row is handled. The properties marked with ignore attributes stay on the server side.
 * AppContext has a private setter, so it can only be set through SetAppContext. SetResult copies a
 * transaction response onto the row's outcome fields.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBulkMailContactDto
    {
        public ExchangeBulkMailContactDto()
        {
        }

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
        /// Both flags start as true, so a row counts as feasible and created until SetResult or
        /// other code sets them otherwise.
        /// </summary>
        public bool Feasible { get; set; } = true;

        public bool IsCreated { get; set; } = true;

        public string ErrorMsg { get; set; }

        public int MaxReceiveSize { get; set; }

        public int CResourceId { get; set; }

        public int ExchangeMailContactId { get; set; }

        public string Company { get; set; }

        /// <summary>The organization the contact is added to.</summary>
        public int OrganizationId { get; set; }

        /// <summary>
        /// Both data-contract and Newtonsoft.Json serialization skip this property and the three
        /// below it, so these values never travel to or from a client and must be set by server
        /// code.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string ExchangeOrgKey { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string TempUserAuthenticationCode { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public Transactions.ExchangeTransactions.ExchangeResults ExchangeResult { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public AuthorizedUserDto AppContext { get; private set; }

        /// <summary>The user the batch is made for, handed on to each contact of it.</summary>
        public void SetAppContext(AuthorizedUserDto user) => AppContext = user;

        /// <summary>Marks the item with the outcome of its request.</summary>
        public void SetResult(Infrastructure.ExceptionHandling.Exceptions.TransactionResponse response)
        {
            // The chained assignment gives both flags the same value: true only for HTTP 200 OK,
            // and false for any other code, such as 400 or 500. This overwrites any earlier
            // feasibility result.
            IsCreated = Feasible = response.StatusCode == System.Net.HttpStatusCode.OK;
            StatusMessage = response.StatusText;
        }
    }
}
