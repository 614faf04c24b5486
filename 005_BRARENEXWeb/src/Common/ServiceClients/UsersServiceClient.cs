using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Auth;
using BRARENEX.Web.Models.Configurations;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Users;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The signed-in user's settings (device notifications, two-factor) on the API's panel-conf routes.</summary>
    public partial class UsersServiceClient : ServiceClientBase
    {
        private static ServiceResponse<T> Respond<T>(APIOperationResult result)
        {
            return new ServiceResponse<T>
            {
                Status = result.OperationFailed() ? ResultStatus.Failed : ResultStatus.Success,
                Message = result.OperationFailed() ? string.Join(" ", result.ErrorList.Select(e => e.Message)) : null,
                Entity = result.OperationFailed() || result.Data == null ? default(T) : result.Data.ToObject<T>(Newtonsoft.Json.JsonSerializer.Create(new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }))
            };
        }

        /// <summary>The panel's users (GET panel-users) as id and user name.</summary>
        public IEnumerable<Models.Shared.StringKeyValuePair> GetUserForProviders()
        {
            var result = CallOperation("GET panel-users?PageSize=1000");
            return result.OperationFailed() ? null : (result.Data["Users"] ?? new Newtonsoft.Json.Linq.JArray())
                .Select(x => new Models.Shared.StringKeyValuePair { Key = (string)x["Id"], Value = (string)x["UserName"] }).ToList();
        }

        public ServiceResponse<UserScreenSettingsModel> GetScreenSettings()
        {
            return Respond<UserScreenSettingsModel>(CallOperation("GET panel-conf/device-notifications"));
        }

        public ServiceResponse<Models.Shared.StatusModel> SaveNotificationSettings(UserNotificationsModel model)
        {
            var input = new Models.Shared.ConfigurationItemsInputModel { ConfigurationItems = model.NotificationScreens.Select(s => new Models.Shared.ConfigurationItemInputModel { SystemName = s.ScreenName, Value = s.IsChecked + "," + s.IsForced }).ToList() };
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/device-notifications", input));
        }

        public ServiceResponse<UserTwoFactorAuthSettingModel> GetTwoFactorAuthSetting()
        {
            return Respond<UserTwoFactorAuthSettingModel>(CallOperation("GET panel-conf/2fa/user-settings"));
        }

        public ServiceResponse<Models.Shared.StatusModel> SaveTwoFactorSettings(UserTwoFactorAuthSettingModel model)
        {
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/2fa/user-settings", model));
        }

        public ServiceResponse<Models.Shared.StatusModel> GetVccodee(TwoFaAuthMethodRequestModel model)
        {
            return Respond<Models.Shared.StatusModel>(CallOperation("POST panel-conf/2fa/types/send-verification-code?authtype={0}", null, model.AuthType));
        }
    }
}
