/*
 * Declares control server management: add, add-or-update, details and listing, credential and
 * general updates, provisioning server listing, a credential lookup by server, licensing control
 * servers, and the data path check and save. The credential and general updates each come in two
 * forms. One takes the DTO alone and the other also takes controlserverId.
 */
using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IControlServersTransaction
    {
        ControlServerDto AddUpdateControlServer(ControlServerDto controlserver);

        ControlServerDto GetControlServerDetails(int controlserverId);

        ControlServersDto GetAllControlServers(ControlServersSearchDto serversSearch);

        StatusDto UpdateControlServerCredentials(ControlServerCredentialsUpdateDto updateCredentialsDto);

        StatusDto UpdateControlServer(ControlServerUpdateDto controlserverUpdateDto);

        ProvisioningServersDto GetProvisioningServers(ProvisioningServersSearchDto serversSearch);

        /// <summary>
        /// Keyed by a server id rather than a control server id, and it returns a control server
        /// DTO.
        /// </summary>
        ControlServerDto GetControlServerToServerCredentials(int serverid);

        ControlServerDto AddControlServer(ControlServerDto controlserver);

        StatusDto ControlServerCredentialsUpate(int controlserverId, ControlServerCredentialsUpdateDto updateCredentialsDto);

        StatusDto UpdateControlServer(int controlserverId, ControlServerUpdateDto controlserverUpdateDto);

        ControlServersDto GetAllLicensingControlServers();

        /// <summary>Whether the background agent has its data path (DisplaySettingsController).</summary>
        bool ConfigureDatPath(int? organizationId);

        /// <summary>Gives the background agent its data path.</summary>
        void SaveDatPath(string dataPath);
    }
}
