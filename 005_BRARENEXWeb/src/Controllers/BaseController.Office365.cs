using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Mvc;
using BRARENEX.Common.Constants.Enums;
using BRARENEX.Web.Common;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>The members the Office 365 pages call as inherited.</summary>
    public abstract partial class BaseController
    {
        /// <summary>
        /// After a change: to the page's list (its organization from the request) when the API did it,
        /// else the form's feedback with the API's message (no status: the form was not valid).
        /// </summary>
        protected ActionResult RedirectSuccess(StatusModel status)
        {
            if (status == null || !status.IsSuccessful)
            {
                return AjaxFormActionFeedback(false, false, status?.Message ?? "InvalidInput");
            }
            return RedirectToAction("Index", new { organizationId = Request.Params["organizationId"] ?? Request.Params["OrganizationId"] });
        }

        /// <summary>The message of a failed operation's result codes; null when it did not fail.</summary>
        protected string GetCustomErrorMessage(int builtinResultCode, string customResultCode)
        {
            return builtinResultCode == 0 && string.IsNullOrEmpty(customResultCode) ? null : (builtinResultCode + " " + customResultCode).Trim();
        }
    
        /// <summary>The message of the key among the captions of the area (the key itself when it has none).</summary>
        protected string GetResourceMessage(string key, CommonType area)
        {
            return Localizer.Make(area.ToString().ToLowerInvariant())(key);
        }

        /// <summary>The image drawn at the size given.</summary>
        protected Image resizeImage(Image image, Size size)
        {
            return new Bitmap(image, size);
        }

        /// <summary>The image's bytes in the format given.</summary>
        protected byte[] ToByteArray(Image image, ImageFormat format)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }
    }
}
