using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The portal address of a user's organisation: DomainPrefix.BaseDomainSuffix.
    /// </summary>
    public class UserOrganizationPortalSetting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string DomainPrefix { get; set; }
        public string BaseDomainSuffix { get; set; }
    }
}
