/*
 * Holds one enabled flag, false by default, on top of TemplateModel.
 */
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class ListObjectSettingsModel : TemplateModel
    {
        public bool IsEnabled { get; set; }
    }
}
