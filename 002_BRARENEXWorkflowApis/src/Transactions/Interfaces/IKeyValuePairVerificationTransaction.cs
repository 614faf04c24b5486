/*
 * Declares listing stored key-value pairs by a filter, and creating one from an access key,
 * secret, region, platform name and role id. The new pair comes back as a DTO.
 */
using BRARENEX.Workflow.Apis.Models.KeyValuePairVerification;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IKeyValuePairVerificationTransaction
    {
        KeyValuesPairVerificationDto GetAllKeyValuePairs(KeyValuePairVerificationDto keyValuePairDto);

        KeyValuePairVerificationDto CreateKeyValuePair(string accessKeyId, string secretKey, string regionName, string platformName, int roleId, KeyValuePairVerificationDto keyValuePairDto);
    }
}
