using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>The members of IUserTransaction that the panel configuration and message centre routes call.</summary>
    public partial interface IUserTransaction
    {
        UserDto ProcessEmailTemplate(string firstName, string surname, string templateName);

        ConfigurationItemsDto GetUserPasswordSetting(bool metadata = true);

        void UpdateUserPasswordSetting(ConfigurationItemsInputDto settings);
    }
}
