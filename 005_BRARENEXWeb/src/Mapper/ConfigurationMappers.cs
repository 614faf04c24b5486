/*
 * Copies auth settings and two-factor methods into new model instances. GetAuthSettingsViewModel
 * treats a null list as empty and builds a new list of new items holding only Code and Status, so
 * edits to the result never reach the caller's objects.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Auth;

namespace BRARENEX.Web.Mapper
{
    public static class OrganizationMapper
    {
        /// <summary>The authentication methods as the settings page lists them.</summary>
        public static IList<AuthSettingModel> GetAuthSettingsViewModel(IList<AuthSettingModel> authSettings)
        {
            return (authSettings ?? new List<AuthSettingModel>()).Select(o => new AuthSettingModel { Code = o.Code, Status = o.Status }).ToList();
        }
    }

    public static class TwoFactorAuthMapper
    {
        public static TwoFactorMethodTypeModel ToTwoFactorMethodTypeModel(TwoFactorMethodTypeModel method)
        {
            // A null method throws NullReferenceException here, and only AuthType and Data are
            // copied.
            return new TwoFactorMethodTypeModel { AuthType = method.AuthType, Data = method.Data };
        }
    }
}
