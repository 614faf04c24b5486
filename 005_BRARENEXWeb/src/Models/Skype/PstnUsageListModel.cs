/*
 * Lists PSTN usages for a named list type and marks whether each one is assigned.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;
namespace BRARENEX.Web.Models.Skype
{
    public class PstnUsageListModel: TemplateModel
    {
        public IList<PstnUsageViewModel> PstnUsageListModels { get; set; }
        /// <summary>
        /// A public field beside the view-model list, so it stays null until assigned.
        /// </summary>
        public List<string> PstnUsage;
        public string ListTypeName { get; set; }

    }

    /// <summary>
    /// One row in the list: a usage name and whether it is assigned.
    /// </summary>
    public class PstnUsageViewModel
    {
        public string Name { get; set; }
        public bool IsAssigned { get; set; }
    }
}
