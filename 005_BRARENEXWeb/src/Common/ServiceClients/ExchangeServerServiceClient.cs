/*
 * Turns the API's JSON into the Exchange pages' models, renaming the API's properties (RoleId,
 * ServerIp, CasServer) to the model fields. GetAllServers lists the roles named Exchange from
 * Server-Roles, and ListOutlookAnywhr lists one role's Outlook Anywhere entries.
 * UpdateOutlookAnywhr sends a model back under the API's names. InvokeExpCommand throws
 * NotSupportedException for every command. ExgConfServiceClient calls GetAllServers to visit each
 * Exchange role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Data.RequestParameters.Exchange;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.ExchangeServer;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The Exchange servers of the panel (the servers holding the Exchange role, from the API's
    /// Server-Roles route) and their Outlook Anywhere settings (exchange/{serverRoleId}/outlook-anywhere).
    /// </summary>
    public class ExchangeServerServiceClient : ServiceClientBase
    {
        public const string ExchangeRoleName = "Exchange";

        /// <summary>
        /// Roles must be a JSON array in the body. Each entry's RoleId becomes ServerRoleId, the id
        /// that the exchange/{serverRoleId} routes take.
        /// </summary>
        public ServiceResult<List<ExchangeServerModel>> GetAllServers() => new ServiceResult<List<ExchangeServerModel>>
        {
            Data = ((JArray)GetAsJsonAndDeserialize<JToken>("Server-Roles?roleName=" + ExchangeRoleName)["Roles"])
                .Select(x => new ExchangeServerModel { ServerRoleId = (int)x["RoleId"], ServerName = (string)x["ServerName"], Ip = (string)x["ServerIp"] }).ToList()
        };

        /// <summary>
        /// Enabled is read with a bool cast, so each entry must carry it. ServerRoleId is set from
        /// the argument, not read from the body.
        /// </summary>
        public ServiceResult<List<OutlookAnywhrModel>> ListOutlookAnywhr(int serverRoleId) => new ServiceResult<List<OutlookAnywhrModel>>
        {
            Data = ((JArray)GetAsJsonAndDeserialize<JToken>("exchange/" + serverRoleId + "/outlook-anywhere")["Servers"])
                .Select(x => new OutlookAnywhrModel { ServerRoleId = serverRoleId, CASServer = (string)x["CasServer"], HostName = (string)x["HostName"], Enabled = (bool)x["Enabled"] }).ToList()
        };

        public ActionResultModel UpdateOutlookAnywhr(OutlookAnywhrModel model)
        {
            // The body names the CAS server CasServer, the API's spelling of CASServer.
            var result = SendAsJsonAndDeserialize<object, JToken>(System.Net.Http.HttpMethod.Put, "exchange/" + model.ServerRoleId + "/outlook-anywhere",
                new { CasServer = model.CASServer, model.HostName, model.Enabled });
            return new ActionResultModel("Outlook Anywhere updated", Common.Enums.JournalTypes.ExgUpdateOutlookAnywhr) { IsSuccessful = true };
        }

        /// <summary>The API runs no Exchange command sent from the pages: every command is refused.</summary>
        public ServiceResult<ExpCommandResultModel> InvokeExpCommand(InvokeExpCommandParameter parameter) =>
            throw new NotSupportedException("The API has no route that runs the Exchange command " + parameter.Command);
    }
}
