/*
 * Records one issued token and where it was issued from. LastUsedOn is nullable, so a token never
 * marked as used holds null. IssuedOn and ExpiresOn are non-nullable and read DateTime.MinValue if
 * never set.
 */
using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A sign-in token issued to a user, valid until ExpiresOn.
    /// </summary>
    public class Token : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string AuthToken { get; set; }
        public string ApplicationId { get; set; }
        public string BrowserId { get; set; }
        public string IpAddress { get; set; }
        public DateTime IssuedOn { get; set; }
        public DateTime ExpiresOn { get; set; }
        public DateTime? LastUsedOn { get; set; }
        public User User { get; set; }
    }
}
