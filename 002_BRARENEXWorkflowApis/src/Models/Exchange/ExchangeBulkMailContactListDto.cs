using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeBulkMailContactListDto : StatusDto
    {
        public string OU { get; set; }

        /// <summary>
        /// Count of items in MailContacts not created; it is not computed from the list in this
        /// type.
        /// </summary>
        public int NotCreatedCount { get; set; }

        public int OrganizationId { get; set; }

        public int OwnerId { get; set; }

        public int ApiUserId { get; set; }
        public int ServerRoleId { get; set; }

        public ExchangeBulkMailContactListDto()
        {
            // Initialized here so an empty request yields an empty list rather than null; a
            // deserializer may still assign null.
            MailContacts = new List<ExchangeBulkMailContactDto>();
        }

        public List<ExchangeBulkMailContactDto> MailContacts { get; set; }

        /// <summary>MailContacts under the name the bulk routes read.</summary>
        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public List<ExchangeBulkMailContactDto> itemList { get => MailContacts; set => MailContacts = value; }

        /// <summary>The rows of the file the caller found invalid before sending it.</summary>
        public int InvalidMbxCount { get; set; }

        /// <summary>Whether every contact of the list can be added.</summary>
        public bool AllowSubmit { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string ExchangeOrgKey { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public AuthorizedUserDto AuthorizedUser { get; set; } = new AuthorizedUserDto();

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public string TempUserAuthenticationCode { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember, Newtonsoft.Json.JsonIgnore]
        public int SelectedServerId { get; set; }

        public AuthorizedUserDto GetAppContext() => AuthorizedUser;

        /// <summary>Marks the list with the outcome of its request.</summary>
        public void SetResult(Infrastructure.ExceptionHandling.Exceptions.TransactionResponse response)
        {
            Success = response.StatusCode == System.Net.HttpStatusCode.OK;
            Message = response.StatusText;
        }

        /// <summary>Runs the step on the sync host's path and marks the list with whether it succeeded.</summary>
        public void RunWithEsh(System.Func<bool> step) => Success = step();
    }
}
