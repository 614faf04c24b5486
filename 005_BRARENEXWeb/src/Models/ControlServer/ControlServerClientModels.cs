namespace BRARENEX.Web.Models.ControlServer
{
    // The models of ControlServerServiceClient (no page calls it) with the members it reads.

    /// <summary>The search of the configured operations and of the provisioning servers of a control server.</summary>
    public class ControlServersConfiguredOperationSearchModel
    {
    }

    public class ControlServersConfiguredOperationsModel
    {
    }

    public class ControlServers2ProvisioningServersModel
    {
    }

    public class ControlServers2ProvisioningServerModel
    {
    }

    /// <summary>A control server's changes (PUT control-servers/{id}).</summary>
    public class ControlServerUpdateModel
    {
        public int ControlServerId { get; set; }
    }

    public class SaveControlServersModel
    {
    }

    public class ProvisioningServersModel
    {
    }

    public class ProvisioningServersSearchModel
    {
    }
}
