using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A managed server and the credentials the panel reaches it with.
    /// </summary>
    public class Server : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The name the server has on its host: its recorded name (the scheduled services read it).</summary>
        public string ActualName => Name;
        public string Ip { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public string VendorBindingName { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public List<ServerCredential> ServerCredential { get; set; }
    }
}
