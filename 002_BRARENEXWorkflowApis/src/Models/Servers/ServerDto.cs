using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>
    /// A server row as the transactions hand it on (mapped from the Server entity); the credential
    /// list holds the credentials the lookup kept.
    /// </summary>
    public class ServerDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public string InternalIpAddress { get; set; }
        public string ExternalIpAddress { get; set; }
        public string Domain { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public string VendorBindingName { get; set; }
        /// <summary>The name the server has on its host (the scheduled services read it); its recorded name when unset.</summary>
        public string ActualName { get => _actualName ?? Name; set => _actualName = value; }
        private string _actualName;

        /// <summary>The vendor binding, by its name.</summary>
        public BindingDto VendorBinding => VendorBindingName == null ? null : new BindingDto { Name = VendorBindingName };

        public List<ServerCredentialDto> ServerCredential { get; set; }

        /// <summary>The user the server belongs to: the server rows hold no owner, so none (0).</summary>
        public int OwnerId => 0;

        /// <summary>The port of the server's remote shell when it is not the panel's default: the server rows hold none, so the default applies.</summary>
        public int? RemotePowerShellPort => null;
    }

    public class ServerCredentialDto
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public BindingDto Binding { get; set; }
    }

    public class BindingDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
