using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: one setting of a panel
    /// configuration section (e.g. "Password Complexity Settings"), the panel's own (OwnerId 0) or
    /// a user's.
    /// </summary>
    public class HcConfigurations : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Section { get; set; }
        public string SettingName { get; set; }
        public string Value { get; set; }
        public int OwnerId { get; set; }
    }
}
