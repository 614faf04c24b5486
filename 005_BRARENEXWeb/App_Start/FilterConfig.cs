using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;

namespace BRARENEX.Web
{
    public class FilterConfig
    {
        /// <summary>
        /// Every action needs a signed-in user unless it has [AllowAnonymous], and every POST is
        /// checked for the anti-forgery token unless it has [IgnoreAntiForgeryValidation].
        /// </summary>
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new SignedInAttribute());
            filters.Add(new ValidateAntiForgeryOnPostAttribute());
        }
    }
}
