using BRARENEX.Workflow.Apis.Models.Amazon;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Only reads settings; it has no write operation.
    /// </summary>
    public interface IAmazonTransaction
    {
        /// <summary>
        /// Method will be used to Get Amazon Settings
        /// --OK 1.2.9
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        AmazonDetailsDto GetAmazonSettings(AmazonDto input);

        AmazonDetailsDto GetAmazonSettings(int apiUserId, AmazonDto input);

        Models.Users.UserPermissionResultDto CheckUserPermissions(int? userId, string permissionName);
    }
}
