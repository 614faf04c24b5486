/*
 * Presents the server rows of _serversTransaction as control servers together with their
 * credentials. Adds and updates write the server row first and, only when a user name is given,
 * its credential, then read the server back. Every credential write goes through
 * UpdateControlServerCredentials, which uses ProvisioningServerBindings.Local when no binding name
 * is given. ToDto turns server rows into replies, taking only the first credential and leaving the
 * password out unless GetControlServerToServerCredentials asks for it. DataPath is stored and
 * checked through the Display Settings section.
 */
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Helper.Enums;
using BRARENEX.Workflow.Apis.Models.ControlServers;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Control servers are the server rows of IServersTransaction seen with their credential: this
    /// records, reads and changes them through it. A server's credential is kept under its binding
    /// (ProvisioningServerBindings.Local when none is named).
    /// </summary>
    public class ControlServersTransaction : TransactionBase, IControlServersTransaction
    {
        public ControlServersTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ControlServerDto AddControlServer(ControlServerDto controlserver)
        {
            // Clears any Id the caller sent, which AddUpdateControlServer treats as a new server.
            controlserver.Id = 0;
            return AddUpdateControlServer(controlserver);
        }

        /// <summary>Adds (Id 0) or updates the server and sets its credential when a user name is given; null for an unknown Id.</summary>
        public ControlServerDto AddUpdateControlServer(ControlServerDto controlserver)
        {
            // Computed once, so the server row and its credential are stored under the same
            // binding.
            var bindingName = string.IsNullOrEmpty(controlserver.BindingName) ? ProvisioningServerBindings.Local : controlserver.BindingName;
            var server = _serversTransaction.AddUpdateServer(new ServerDto
            {
                Id = controlserver.Id,
                Name = controlserver.SystemName,
                Ip = controlserver.ServerIp,
                InternalIpAddress = string.IsNullOrEmpty(controlserver.InternalIpAddress) ? controlserver.ServerIp : controlserver.InternalIpAddress,
                ExternalIpAddress = string.IsNullOrEmpty(controlserver.ExternalIpAddress) ? controlserver.ServerIp : controlserver.ExternalIpAddress,
                Domain = controlserver.Domain,
                VendorBindingName = bindingName,
                IsRemotePowerShellEnabled = controlserver.IsRemotePowerShellEnabled
            });
            if (server == null)
            {
                return null;
            }
            // Without a user name, an existing credential is left as it was.
            if (!string.IsNullOrEmpty(controlserver.UserName))
            {
                var credential = ControlServerCredentialsUpate(server.Id, new ControlServerCredentialsUpdateDto
                {
                    BindingName = bindingName,
                    UserName = controlserver.UserName,
                    Password = controlserver.Password,
                    IsRemotePowerShellEnabled = controlserver.IsRemotePowerShellEnabled
                });
                // The server row is already stored at this point. The reply carries only its id,
                // name and IP, plus the credential's Code and Message, and Success is not set.
                if (!credential.Success)
                {
                    return new ControlServerDto { Id = server.Id, SystemName = server.Name, ServerIp = server.Ip, Code = credential.Code, Message = credential.Message };
                }
            }
            // Reading the server back makes the reply show what was stored, without the password.
            return GetControlServerDetails(server.Id);
        }

        /// <summary>The server with its first credential (password left out); null when there is none.</summary>
        public ControlServerDto GetControlServerDetails(int controlserverId)
        {
            var server = _serversTransaction.GetServerDetails(controlserverId);
            return server == null ? null : ToDto(server, false);
        }

        public ControlServersDto GetAllControlServers(ControlServersSearchDto serversSearch)
        {
            // A null search means no name or IP filter. Passwords are not included.
            var servers = _serversTransaction.GetAllServers(new ServersSearchDto { Name = serversSearch?.SystemName, Ip = serversSearch?.ServerIp });
            return new ControlServersDto { ControlServers = servers.Servers.Select(x => ToDto(x, false)).ToList(), Code = servers.Code, Success = servers.Success };
        }

        /// <summary>The servers whose licence has expired, as IServersTransaction tells them.</summary>
        public ControlServersDto GetAllLicensingControlServers()
        {
            var servers = _serversTransaction.GetAllLicenseExpiredServers();
            return new ControlServersDto
            {
                ControlServers = (servers.Servers ?? new System.Collections.Generic.List<ServerDto>()).Select(x => ToDto(x, false)).ToList(),
                Code = servers.Code,
                Success = servers.Success,
                Message = servers.Message
            };
        }

        public StatusDto ControlServerCredentialsUpate(int controlserverId, ControlServerCredentialsUpdateDto updateCredentialsDto)
        {
            // The id argument overwrites the one in the DTO, which changes the caller's object.
            updateCredentialsDto.ControlServerId = controlserverId;
            return UpdateControlServerCredentials(updateCredentialsDto);
        }

        public StatusDto UpdateControlServerCredentials(ControlServerCredentialsUpdateDto updateCredentialsDto)
        {
            return _serversTransaction.UpdateServerCredentials(new ServerUpdateDto
            {
                ServerId = updateCredentialsDto.ControlServerId,
                BindingName = string.IsNullOrEmpty(updateCredentialsDto.BindingName) ? ProvisioningServerBindings.Local : updateCredentialsDto.BindingName,
                UserName = updateCredentialsDto.UserName,
                Password = updateCredentialsDto.Password,
                IsRemotePowerShellEnabled = updateCredentialsDto.IsRemotePowerShellEnabled
            });
        }

        public StatusDto UpdateControlServer(int controlserverId, ControlServerUpdateDto controlserverUpdateDto)
        {
            controlserverUpdateDto.ControlServerId = controlserverId;
            return UpdateControlServer(controlserverUpdateDto);
        }

        public StatusDto UpdateControlServer(ControlServerUpdateDto controlserverUpdateDto)
        {
            // Only name, addresses and domain are passed on. Binding and credential go through
            // UpdateControlServerCredentials instead.
            return _serversTransaction.UpdateServerInfo(new ServerUpdateDto
            {
                ServerId = controlserverUpdateDto.ControlServerId,
                Name = controlserverUpdateDto.SystemName,
                Ip = controlserverUpdateDto.ServerIp,
                InternalIpAddress = controlserverUpdateDto.InternalIpAddress,
                ExternalIpAddress = controlserverUpdateDto.ExternalIpAddress,
                Domain = controlserverUpdateDto.Domain
            });
        }

        /// <summary>The servers the control servers provision, filtered by name and IP.</summary>
        public ProvisioningServersDto GetProvisioningServers(ProvisioningServersSearchDto serversSearch)
        {
            var servers = _serversTransaction.GetAllServers(new ServersSearchDto { Name = serversSearch?.Name, Ip = serversSearch?.Ip });
            // Clears the credentials on the returned server objects, so neither user names nor
            // passwords are returned.
            servers.Servers.ForEach(x => x.ServerCredential = null);
            return new ProvisioningServersDto { Servers = servers.Servers, Code = servers.Code, Success = servers.Success };
        }

        /// <summary>The server with its credential (password included), for reaching it; null when there is none.</summary>
        public ControlServerDto GetControlServerToServerCredentials(int serverid)
        {
            var server = _serversTransaction.GetServerDetails(serverid);
            return server == null ? null : ToDto(server, true);
        }

        /// <summary>
        /// True when the panel's data path (the DataPath setting of Display Settings, which the
        /// background agent works in, for every organization) is set and is a folder of this server.
        /// </summary>
        public bool ConfigureDatPath(int? organizationId)
        {
            // Reads one panel-wide setting; organizationId does not affect the result. The folder
            // is tested on the machine that runs this code, and an empty setting gives false.
            var dataPath = GetSectionSettings(ConfigurationSectionsEnum.DisplaySettings).FirstOrDefault(x => x.SettingName == ConfigurationKeys.DataPath)?.Value;
            return !string.IsNullOrEmpty(dataPath) && System.IO.Directory.Exists(dataPath);
        }

        /// <summary>Stores the background agent's data path as the panel's DataPath setting.</summary>
        public void SaveDatPath(string dataPath)
        {
            // Writes a single item, the DataPath key, into the Display Settings section.
            SaveSectionSettings(ConfigurationSectionsEnum.DisplaySettings, new[] { new GlobalSettings.HcConfigurations.ConfigurationItemDto { SettingName = ConfigurationKeys.DataPath, Value = dataPath } });
        }

        private static ControlServerDto ToDto(ServerDto server, bool withPassword)
        {
            // Only the first credential is used, and a server with none gets null user name and
            // password.
            var credential = server.ServerCredential?.FirstOrDefault();
            return new ControlServerDto
            {
                Id = server.Id,
                SystemName = server.Name,
                ServerIp = server.Ip,
                InternalIpAddress = server.InternalIpAddress,
                ExternalIpAddress = server.ExternalIpAddress,
                Domain = server.Domain,
                BindingName = server.VendorBindingName,
                IsRemotePowerShellEnabled = server.IsRemotePowerShellEnabled,
                UserName = credential?.UserName,
                Password = withPassword ? credential?.Password : null,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
    }
}
