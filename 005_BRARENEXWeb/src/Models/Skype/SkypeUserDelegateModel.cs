/*
 * Extends SkypeUserModel with a Member string and an IsForwardDelegate flag, which default to null
 * and false.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserDelegateModel : SkypeUserModel
    {
        #region Properties

        public string Member { get; set; }
        public bool IsForwardDelegate { get; set; }

        #endregion
    }
}
