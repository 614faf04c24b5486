using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A reseller resource catalogue entry of one provider, under an FQDN.
    /// </summary>
    public class CResource : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Provider { get; set; }
        public string FQDN { get; set; }
        public string ApplicationName { get; set; }
        public string FriendlyName { get; set; }
        public int OwnerId { get; set; }
        public List<CResourceResource> CResourceResources { get; set; }
    }
}
