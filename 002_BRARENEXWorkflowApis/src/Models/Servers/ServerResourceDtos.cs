using System;
using BRARENEX.Workflow.Constants.Helpers;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>
    /// A server as a resource of the websites: read from the server row and the row of the role it
    /// was given (ServerRoleSetting). The server is both the resource's implementation and the
    /// endpoint the agent is reached at; the resource record names the role (its type) and the
    /// role's row (the resource); the socket details are what its web server's agent holds.
    /// </summary>
    public class ServerResourceDto : IDisposable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Hostname { get; set; }
        public string ResourceName => Name;
        public int? ImplementationServerId => Id;
        public int ResourceEndpointReferenceId => Id;
        /// <summary>The user the resource is read for.</summary>
        public int UserID { get; set; }
        /// <summary>The servers are the host's.</summary>
        public ResourceOwnerDto Owner { get; set; }
        public ResourceRecordDto ResourceRecord { get; set; }
        public WindowsServerHelper SocketDetails { get; set; }

        /// <summary>The host and its users may do on the host's servers what the panel offers.</summary>
        public bool CheckPermission(string permission) => Owner != null;

        public void Dispose()
        {
        }
    }

    public class ResourceOwnerDto
    {
        public int Id { get; set; }
    }

    /// <summary>The role a server was given: its type (the role) and the role's row on the server.</summary>
    public class ResourceRecordDto
    {
        public int ResourceTypeId { get; set; }
        public int ResourceId { get; set; }
    }

    /// <summary>A data centre to move a website to: the server (of the role asked) nearest to it.</summary>
    public class DatacenterDetailsDto
    {
        public ServerResourceDto ProximityServer { get; set; }
        public int WebServerTypeId { get; set; }
    }

    /// <summary>An IP address of a server the websites may use.</summary>
    public class IpAddressRecordDto
    {
        public int Id { get; set; }
        public string IpAddress { get; set; }
        public int LastModifiedBy { get; set; }
    }
}
