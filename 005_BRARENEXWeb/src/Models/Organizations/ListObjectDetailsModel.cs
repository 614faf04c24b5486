using System.Web;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Carries the organization id and list enabled state for the list details template; other
    /// template data comes from TemplateModel.
    /// </summary>
    public class ListObjectDetailsModel : BRARENEX.Web.Models.Shared.TemplateModel
    {
        /// <summary>
        /// Все остальные используются в шаблоне
        /// </summary>
        public int OrganizationId
        { get; set; }

        /// <summary>
        /// Возвращает или задает активность списка Активных Директорий
        /// <summary>
        public bool IsEnabled
        { get; set; }
    }
}
