using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Office365
{
    /// <summary>
    /// 邮通用户ActiveSync
    /// </summary>
    public class Office365ActiveSyncModel : TemplateModel
    {
        /// <summary>
        /// ActiveSync状态
        /// </summary>
        public bool ActiveSync { get; set; } = true;
        /// <summary>
        /// ActiveSync策略
        /// </summary>
        public string ActiveSyncPolicy { get; set; }
    }
}
