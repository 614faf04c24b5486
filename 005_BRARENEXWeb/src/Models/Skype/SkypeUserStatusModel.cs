/*
 * Pairs a user id with an IsDisabled flag, which defaults to false.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserStatusModel : TemplateModel
    {
        #region Properties

        public int UserId { get; set; }
        public bool IsDisabled { get; set; }

        #endregion
    }
}
