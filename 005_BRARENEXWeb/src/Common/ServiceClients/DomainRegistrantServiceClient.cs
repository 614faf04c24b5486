using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Web.Models.DomainRegistrant;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Every call here is a POST with a JSON body and blocks on Result until the back end replies.
    /// </summary>
    public class DomainRegistrantServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Get All Domain registrants list
        /// </summary>
        public DomainRegistrantsModel GetAllDomainRegistrants(DomainRegistrantSearchModel searchModel)
        {
            Task<DomainRegistrantsModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantsModel, DomainRegistrantSearchModel>(WebApiUrls.DomainRegistrants, searchModel);
            return response.Result;
        }

        /// <summary>
        /// Get Domain registrant detail
        /// </summary>
        public DomainRegistrantModel GetDomainRegistrantDetail(int regId)
        {
            // The registrant id is sent as a bare JSON number in the body.
            Task<DomainRegistrantModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantModel, int>(WebApiUrls.RegistrantDetail, regId);
            return response.Result;
        }

        /// <summary>
        /// Get Domain registrant configuration
        /// </summary>
        public DomainRegistrantConfigurationsModel GetDomainRegistrantConfiguration(DomainRegistrantSearchModel searchModel)
        {
            // Shares the search model with GetAllDomainRegistrants but posts to a different route
            // and returns configuration entries.
            Task<DomainRegistrantConfigurationsModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantConfigurationsModel, DomainRegistrantSearchModel>(WebApiUrls.Configuration, searchModel);
            return response.Result;
        }

        /// <summary>
        /// Set Domain registrant configuration
        /// </summary>
        public DomainRegistrantConfigurationModel SetDomainRegistrantConfiguration(DomainRegistrantConfigurationModel inputModel)
        {
            // The reply is the configuration as the back end holds it after saving.
            Task<DomainRegistrantConfigurationModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantConfigurationModel, DomainRegistrantConfigurationModel>(WebApiUrls.SetConfiguration, inputModel);
            return response.Result;
        }

        /// <summary>
        /// Enable or disable a Domain registrant
        /// </summary>
        public StatusModel EnableDisableRegistrant(DomainRegistrantEnableDisableModel inputModel)
        {
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, DomainRegistrantEnableDisableModel>(WebApiUrls.EnableDisable, inputModel);
            return response.Result;
        }

        /// <summary>
        /// Sends and returns the same privacy model, so the reply reflects the saved privacy state.
        /// </summary>
        public DomainRegistrantPrivacyModel SetDomainRegistrantPrivacy(DomainRegistrantPrivacyModel inputModel)
        {
            Task<DomainRegistrantPrivacyModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantPrivacyModel, DomainRegistrantPrivacyModel>(WebApiUrls.SetRegistrantPrivacy, inputModel);
            return response.Result;
        }

        /// <summary>
        /// Privacy is read with POST using its own search model, not the general registrant search
        /// model.
        /// </summary>
        public DomainRegistrantPrivacyModel GetDomainRegistrantPrivacy(DomainRegistrantPrivacySearchModel searchModel)
        {
            Task<DomainRegistrantPrivacyModel> response = CallPostAsJsonAsyncAndDeserialize<DomainRegistrantPrivacyModel, DomainRegistrantPrivacySearchModel>(WebApiUrls.RegistrantPrivacy, searchModel);
            return response.Result;
        }

        /// <summary>
        /// Delete a Domain registrant
        /// </summary>
        public StatusModel DeleteRegistrar(int regId)
        {
            // As with the detail call, the id is the whole JSON body.
            Task<StatusModel> response = CallPostAsJsonAsyncAndDeserialize<StatusModel, int>(WebApiUrls.DeleteRegistrar, regId);
            return response.Result;
        }
    }
}
