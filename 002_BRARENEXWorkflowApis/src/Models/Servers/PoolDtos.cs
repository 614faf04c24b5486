using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>A registrar pool (a Skype server role's server) and the organization it serves.</summary>
    public class Api_Pool
    {
        public int PoolId { get; set; }
        public int OrganizationId { get; set; }
    }

    /// <summary>A registrar pool of the SIP domains: the pool (ServerPoolId) and the SIP addresses its servers take.</summary>
    public class ServerRegistrarPoolDto
    {
        public int ServerPoolId { get; set; }
        public ServerPoolDto ServerPool { get; set; } = new ServerPoolDto();
    }

    public class ServerPoolDto
    {
        public List<LyncServerSipDto> Lyncserver { get; set; } = new List<LyncServerSipDto>();
    }

    public class LyncServerSipDto
    {
        public string SipAddress { get; set; }
    }
}
