using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeGeneralProfileModel : TemplateModel
    {
        #region Properties

        public int SkypeUserId { get; set; }
        /// <summary>
        /// Renders the nested profile with the "GeneralProfile" editor or display template instead
        /// of the default object template.
        /// </summary>
        [UIHint("GeneralProfile")]
        public ExgUserGeneralProfileModel GeneralProfile {  get; set; }

        #endregion
    }
}
