// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.MailServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.MailServer
{
    /// <summary>
    /// Only members marked DataMember are serialized, and each is written under its property name.
    /// Renaming a property therefore changes the contract for every side that reads or writes it.
    /// </summary>
    [DataContract]
    public class MailDomainPDto
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string MailServerType { get; set; }
        [DataMember] public string IpAddress { get; set; }
    }

    [DataContract]
    public class MailDomainsPDto
    {
        /// <summary>
        /// A null list is written as a nil element, while an empty list is written as an element
        /// with no items. A reader can tell these two apart, but an element left out entirely reads
        /// back as null.
        /// </summary>
        [DataMember] public List<string> Domains { get; set; }
    }

    [DataContract]
    public class MailBoxPDto
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string MailBoxName { get; set; }
        [DataMember] public string Password { get; set; }
        /// <summary>
        /// Because this is an int, a missing element deserializes to 0, and 0 cannot be told apart
        /// from a quota that was never set.
        /// </summary>
        [DataMember] public int QuotaMB { get; set; }
        [DataMember] public bool IsAdmin { get; set; }
        /// <summary>The address an alias call adds or removes.</summary>
        [DataMember] public string Alias { get; set; }
        /// <summary>
        /// A serialized box carries both the single Alias and this list. Nothing here keeps the two
        /// in step.
        /// </summary>
        [DataMember] public List<string> Aliases { get; set; }
    }

    [DataContract]
    public class MailBoxesPDto
    {
        [DataMember] public List<MailBoxPDto> MailBoxes { get; set; }
    }

    [DataContract]
    public class DistributionListPDto
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string ListName { get; set; }
        [DataMember] public List<string> Members { get; set; }
    }

    [DataContract]
    public class DistributionListsPDto
    {
        [DataMember] public List<DistributionListPDto> Lists { get; set; }
    }

    [DataContract]
    public class MailServerInfoPDto
    {
        [DataMember] public string MailServerType { get; set; }
        /// <summary>
        /// These counts are plain ints set by whoever fills the object. Nothing here ties them to
        /// any list.
        /// </summary>
        [DataMember] public int DomainCount { get; set; }
        [DataMember] public int MailBoxCount { get; set; }
    }
}
