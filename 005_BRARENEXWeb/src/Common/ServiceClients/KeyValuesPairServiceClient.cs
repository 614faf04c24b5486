using BRARENEX.Web.Models.KeyValuePairVerification;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Thin wrapper over ServiceClientBase; each method maps to one "KeyValuesPair/..." back-end
    /// route.
    /// </summary>
    public class KeyValuesPairServiceClient : ServiceClientBase
    {
        #region Public Methods

        public KeyValuesPairVerificationModel GetAllKeyValuePairs(KeyValuePairVerificationModel keyValuePairModel)
        {
            // The input model is sent as the request body, and the whole list comes back as one
            // model.
            return GetDetails<KeyValuesPairVerificationModel, KeyValuesPairVerificationModel>("KeyValuesPair/GetAllKeyValuePairs", keyValuePairModel);
        }

        public KeyValuePairVerificationModel CreateKeyValuePair(KeyValuePairVerificationModel input)
        {
            // Returns the created pair as echoed by the service.
            return GetDetails<KeyValuesPairVerificationModel, KeyValuePairVerificationModel>("KeyValuesPair/CreateKeyValuePair", input);
        }

        #endregion
    }
}
