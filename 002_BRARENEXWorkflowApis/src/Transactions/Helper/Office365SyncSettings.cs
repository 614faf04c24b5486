using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The names of the panel-wide Office 365 settings.</summary>
    public static class Office365
    {
        public const string BackOfficeOrgId = "BackOfficeOrgId";
    }

    /// <summary>The panel-wide settings of the Office 365 sync: Office365Setting rows of no organization (OrgId 0).</summary>
    public static class ProvisioningHelper
    {
        public static string GetSetting(string name) =>
            new UnitOfWork().Repository<Office365Setting>().Where(x => x.OrgId == 0 && x.Setting == name).Select(x => x.Settings).FirstOrDefault();

        public static void SetSetting(string name, string value)
        {
            var settings = new UnitOfWork().Repository<Office365Setting>();
            using (var scope = new UnitOfWorkScope())
            {
                var row = settings.Where(x => x.OrgId == 0 && x.Setting == name).FirstOrDefault();
                if (row == null)
                {
                    settings.Add(new Office365Setting { OrgId = 0, Setting = name, Settings = value });
                }
                else
                {
                    row.Settings = value;
                    settings.Update(row);
                }
                scope.Complete();
            }
        }
    }

    public static class UserSettings
    {
        /// <summary>True once the back-office organization of the Office 365 sync is recorded.</summary>
        public static bool IsBackOfficeOrgSet() => !string.IsNullOrEmpty(ProvisioningHelper.GetSetting(Office365.BackOfficeOrgId));
    }
}
