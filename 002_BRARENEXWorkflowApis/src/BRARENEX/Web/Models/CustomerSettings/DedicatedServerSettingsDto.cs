/*
 * Groups server-user pairings as assigned servers and assigned users with a record total;
 * DeletedBy is marked IgnoreDataMember, so data-contract serialization leaves it out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Web.Models.CustomerSettings
{
    public class DedicatedServerSettingsDto : StatusDto
    {
        public IList<DedicatedServerSettingDto> AssignedServers { get; set; }

        public IList<DedicatedServerSettingDto> AssignedUsers { get; set; }

        public int TotalRecords { get; set; }

        public int UserId {get;set;}
        public int ServerId { get; set; }

        [IgnoreDataMember]
        public int DeletedBy { get; set; }
    }
}
