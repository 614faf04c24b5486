/*
 * Handles key-value pairs: the overloads taking a verification model pass it straight to
 * GetDetails, and those taking an item model answer locally for everything but VLANs. VLANs are
 * read from the API as raw JSON and turned into id/name items. Creating an item answers a failure
 * and downloading throws; both use the NoKeyPairs message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.KeyValuePairVerification;
using BRARENEX.Web.Models.Virtualization;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class KeyValuesPairServiceClient : ServiceClientBase
    {
        #region Public Methods

        public KeyValuesPairVerificationModel GetAllKeyValuePairs(KeyValuePairVerificationModel keyValuePairModel)
        {
            return GetDetails<KeyValuesPairVerificationModel, KeyValuesPairVerificationModel>("KeyValuesPair/GetAllKeyValuePairs", keyValuePairModel);
        }

        public KeyValuePairVerificationModel CreateKeyValuePair(KeyValuePairVerificationModel input)
        {
            return GetDetails<KeyValuesPairVerificationModel, KeyValuePairVerificationModel>("KeyValuesPair/CreateKeyValuePair", input);
        }

        /// <summary>The named items of a kind: the VLANs are the API's virtualization/vlans; the API keeps no SSH key pairs.</summary>
        public List<KeyValuePairItemModel> GetAllKeyValuePairs(int userId, string userName, int type)
        {
            // Any type other than VLan answers an empty list at once, with no call made.
            if (type != (int)KeyValuesPairType.VLan)
                return new List<KeyValuePairItemModel>();
            // Only the first page is asked for, so at most 1000 VLANs are listed.
            var body = CallApi<JObject>("GET virtualization/vlans", new { Page = 1, PageSize = 1000 });
            // Each element of the Value array gives its VLANId and VLANName, and the requested
            // type is copied onto every item.
            return body["Value"].Select(x => new KeyValuePairItemModel { Id = (int)x["VLANId"], Name = (string)x["VLANName"], Type = type }).ToList();
        }

        public KeyValuePairItemResultModel CreateKeyValuePair(KeyValuePairItemModel input)
        {
            return new KeyValuePairItemResultModel { Result = OperationResult.Failure.ToString(), Message = NoKeyPairs };
        }

        public KeyValuePairItemModel DownloadFile(string pairName)
        {
            throw new NotSupportedException(NoKeyPairs);
        }

        private const string NoKeyPairs = "The API keeps no SSH key pairs";

        #endregion
    }
}
