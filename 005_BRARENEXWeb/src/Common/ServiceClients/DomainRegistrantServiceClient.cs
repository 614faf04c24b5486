/*
 * Each method of the registrant client hands one WebApiUrls route and an argument to a helper
 * inherited from ServiceClientBase, then returns the model that comes back. Calls that return a
 * task are blocked on with Result, so a caller gets a finished model and any failure arrives
 * wrapped in an AggregateException. Where a route holds a {0} placeholder, string.Format fills it
 * from a field of the argument before the call. WebApiUrls is one table shared with the
 * control-server client, so changing a route changes every method that names it.
 */
using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.DomainRegistrant;
using BRARENEX.Web.Models.DomainRegistrants;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class DomainRegistrantServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Get All Domain registrants list
        /// </summary>
        public DomainRegistrantsModel GetAllDomainRegistrants(DomainRegistrantSearchModel searchModel)
        {
            // DomainRegistrants has no placeholder, so the route is used unchanged and the whole
            // search model is passed as the argument.
            Task<DomainRegistrantsModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantsModel, DomainRegistrantSearchModel>(WebApiUrls.DomainRegistrants, searchModel);
            return response.Result;
        }

        /// <summary>
        /// Get Domain registrant detail
        /// </summary>
        public DomainRegistrantModel GetDomainRegistrantDetail(int regId)
        {
            Task<DomainRegistrantModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantModel, int>(WebApiUrls.RegistrantDetail, regId);
            return response.Result;
        }

        /// <summary>
        /// Get Domain registrant configuration
        /// </summary>
        public DomainRegistrantConfigurationsModel GetDomainRegistrantConfiguration(DomainRegistrantSearchModel searchModel)
        {
            // EntityId fills the route and the whole model is still sent; for EntityId 7 the route
            // becomes "GET domain-registrant/configuration/7". A null searchModel throws
            // NullReferenceException here, before any request is made.
            Task<DomainRegistrantConfigurationsModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantConfigurationsModel, DomainRegistrantSearchModel>(string.Format(WebApiUrls.Configuration, searchModel.EntityId), searchModel);
            return response.Result;
        }

        /// <summary>
        /// Set Domain registrant configuration
        /// </summary>
        public DomainRegistrantConfigurationModel SetDomainRegistrantConfiguration(DomainRegistrantConfigurationModel inputModel)
        {
            Task<DomainRegistrantConfigurationModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantConfigurationModel, DomainRegistrantConfigurationModel>(WebApiUrls.SetConfiguration, inputModel);
            return response.Result;
        }

        /// <summary>
        /// Enable or disable a Domain registrant
        /// </summary>
        public StatusModel EnableDisableRegistrant(DomainRegistrantEnableDisableModel inputModel)
        {
            // The registrant is chosen by RegistrantId in the route, so an id of 42 gives "PUT
            // domain-registrant/42".
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, DomainRegistrantEnableDisableModel>(string.Format(WebApiUrls.EnableDisable, inputModel.RegistrantId), inputModel);
            return response.Result;
        }

        public DomainRegistrantPrivacyModel SetDomainRegistrantPrivacy(DomainRegistrantPrivacyModel inputModel)
        {
            Task<DomainRegistrantPrivacyModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantPrivacyModel, DomainRegistrantPrivacyModel>(WebApiUrls.SetRegistrantPrivacy, inputModel);
            return response.Result;
        }

        public DomainRegistrantPrivacyModel GetDomainRegistrantPrivacy(DomainRegistrantPrivacySearchModel searchModel)
        {
            // DomainRegId fills the route, so the privacy record fetched is the one keyed by that
            // id.
            Task<DomainRegistrantPrivacyModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantPrivacyModel, DomainRegistrantPrivacySearchModel>(string.Format(WebApiUrls.RegistrantPrivacy, searchModel.DomainRegId), searchModel);
            return response.Result;
        }

        /// <summary>
        /// Delete a Domain registrant
        /// </summary>
        public StatusModel DeleteRegistrar(int regId)
        {
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, int>(WebApiUrls.DeleteRegistrar, regId);
            return response.Result;
        }

        public APIOperationResult GetAllRegistrants(DomainRegistrantSearchModel searchModel)
        {
            // The anonymous object takes its property names from the members it copies, so only
            // IncludeInactive and DomainName are sent and any other search fields on the model are
            // left out. Unlike GetAllDomainRegistrants, the result comes straight from
            // CallOperation, with no task to block on.
            return CallOperation(WebApiUrls.DomainRegistrants, new { searchModel.IncludeInactive, searchModel.DomainName });
        }

        public APIOperationResult GetDomainRegistrant(DomainRegistrantIdModel inputModel)
        {
            // Only the id value is passed, not the model that wraps it.
            return CallOperation(WebApiUrls.RegistrantDetail, inputModel.DomainRegistrantId);
        }
    }

    /// <summary>The API's routes ("VERB route") of the domain-registrant and control-server clients.</summary>
    public static class WebApiUrls
    {
        /// <summary>
        /// Each value is a verb, one space, then a path relative to the API base, and {0} and {1}
        /// are string.Format slots. Because these are const, their values are compiled into every
        /// assembly that reads them, so a change needs those callers rebuilt.
        /// </summary>
        public const string DomainRegistrants = "GET domain-registrant";
        public const string RegistrantDetail = "GET domain-registrant/{0}";
        public const string Configuration = "GET domain-registrant/configuration/{0}";
        public const string SetConfiguration = "POST domain-registrant/configuration";
        public const string EnableDisable = "PUT domain-registrant/{0}";
        public const string SetRegistrantPrivacy = "POST domain-registrant/privacy";
        public const string RegistrantPrivacy = "GET domain-registrant/privacy/{0}";
        public const string DeleteRegistrar = "DELETE domain-registrant/{0}";

        public const string SearchControlServer = "GET control-servers";
        public const string SearchLicensingControlServer = "GET control-servers/unlicensed";
        public const string ConfiguredControlServers = "GET control-server/provisioning-servers";
        public const string AddControlServer = "POST control-servers";
        public const string UpdateControlServer = "PUT control-servers/{0}";
        /// <summary>The API has no route that deletes a control server: the value is the name.</summary>
        public const string DeleteControlServer = "DeleteControlServer";
        public const string DetailControlServer = "GET control-servers/{0}";
        public const string UpdateControlServerPassword = "PUT control-servers/{0}/credential";
        public const string SearchControlServerConfiguredOperation = "GET control-server/configred-operation";
        public const string SaveControlServer = "POST control-server/configuretask";
        public const string ControlServerAllOperation = "POST control-server/{0}/updateallconfiguretask";
        public const string ControlServerSettings = "POST control-server/generaloperation";
        public const string ProvisioningServers = "GET control-servers/provisioning-servers";
        /// <summary>
        /// The slots are filled with controlServerId first and proviningServerId second, so
        /// swapping the arguments in DeleteConfiguredControlServer would address a different pair.
        /// </summary>
        public const string DeleteConfiguredControlServer = "DELETE control-server/{0}/{1}";
        public const string GetProvisioningServerDetail = "GET control-server/{0}/provisioning-servers/{1}";
    }
}
