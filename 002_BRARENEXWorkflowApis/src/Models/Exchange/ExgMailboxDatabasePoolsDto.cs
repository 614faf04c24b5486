/*
 * Defines mailbox database pool models: one pool row tied to a user and a server, a list of pools
 * with a total count, and a request that assigns several pools to one user. All three inherit the
 * StatusDto status fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgMailboxDatabasePoolDto:StatusDto
    {
        public int UserId { get; set; }
        public int MailboxDatabasePoolId { get; set; }
        public string UserName { get; set; }
        public string ServerIp { get; set; }
        public string ServerName { get; set; }
        public int FromRange { get; set; }
        public int ToRange { get; set; }
        public string MailBoxDatabasePoolName { get; set; }
        public int ServerRoleId { get; set; }

    }

    public class ExgMailboxDatabasePoolsDto:StatusDto
    {
        public IList<ExgMailboxDatabasePoolDto> MailboxDatabasePools  { get; set; }
        /// <summary>
        /// Set apart from the list, so it need not equal MailboxDatabasePools.Count.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class AssignExgMailboxDatabasePoolsDto : StatusDto
    {
        public IList<AssignExchangeDatabasePoolDto> MailboxDatabases { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// IgnoreDataMember keeps AddedBy out of data-contract serialization, so it is not read
        /// from or written to the serialized payload.
        /// </summary>
        [IgnoreDataMember]
        public int AddedBy { get; set; }
    }
}
