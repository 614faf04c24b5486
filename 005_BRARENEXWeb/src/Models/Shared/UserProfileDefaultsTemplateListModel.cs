/*
 * Wraps a list of profile-defaults templates with its own record count.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Extensions;

namespace BRARENEX.Web.Models.Shared
{
    public class UserProfileDefaultsTemplateListModel : TemplateModel
    {

        public List<UserProfileDefaultsTemplateModel> Templates { get; set; }
        /// <summary>
        /// Set separately, not derived from the Templates list.
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
