using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL
{
    /// <summary>An address of an Exchange organization's recipient (a mail contact's addresses, by its primary address).</summary>
    public class ExchangeMail : BusinessBaseObject
    {
        public int Id { get; set; }
        public string ExchangeOrgKey { get; set; }
        public string DisplayName { get; set; }
        public string ExchangeMailKey { get; set; }
        public string OuKey { get; set; }
        public string PrimarySmtpAddress { get; set; }
        public int MailType { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>A change of an ExchangeMail record, who made it and when.</summary>
    public class ExchangeMailHistory : BusinessBaseObject
    {
        public int Id { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string DisplayName { get; set; }
        public string ExchangeOrgKey { get; set; }
        public string FirstName { get; set; }
        public string ExchangeMailKey { get; set; }
        public string Initials { get; set; }
        public string LastName { get; set; }
        public int MailType { get; set; }
        public string OuKey { get; set; }
        public string PrimarySmtpAddress { get; set; }
        public int UpdatedBy { get; set; }
    }

    /// <summary>An organization's Exchange enrollment: how many mail contacts it holds.</summary>
    public class Exchange
    {
        public string ExchangeOrgKey { get; set; }
        public int ExchangeMailContacts { get; set; }
    }

    /// <summary>The action a resource limit is checked for.</summary>
    public enum ActionType
    {
        Create,
        Update,
        Delete
    }
}
