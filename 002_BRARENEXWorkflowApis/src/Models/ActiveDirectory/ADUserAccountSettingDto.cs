using System;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    /// <summary>
    /// Status fields come from StatusDto, so this shape can carry both the request and its outcome.
    /// </summary>
    public class ADUserAccountSettingDto : StatusDto
    {
        /// <summary>The user's id in the panel (its ActiveDirectoryObject row) or its distinguished name.</summary>
        public string DdObjectGudId { get; set; }

        /// <summary>The account's state and logon attributes (each with the attribute it is read from) as the first commit's transaction reads them.</summary>
        public int EndpointId { get; set; }
        public bool? Enabled { get; set; }
        public string BadPasswordTime { get; set; }
        public string BadPasswordTimeField { get; set; }
        public string LastLogon { get; set; }
        public string LastLogonField { get; set; }
        public string LastLogoff { get; set; }
        public string LastLogoffField { get; set; }
        public string LastLogonTimestamp { get; set; }
        public string LastLogonTimestampField { get; set; }

        /// <summary>
        /// ExpiryDateTime is a non-nullable DateTime, so it always holds a value even when
        /// SetToNeverExpire is true.
        /// </summary>
        public DateTime ExpiryDateTime { get; set; }

        public bool SetToNeverExpire { get; set; }

        public bool RequirePasswordOnNextLogon { get; set; } 

        public int OrganizationId { get; set; }

        public string UserDn { get; set; }

        public string UserPrincipalName { get; set; }
    }
}
