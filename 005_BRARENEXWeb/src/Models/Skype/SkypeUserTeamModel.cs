/*
 * Extends SkypeUserModel with one Member string, null until set.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserTeamModel : SkypeUserModel
    {
        #region Properties

        public string Member { get; set; }

        #endregion
    }
}
