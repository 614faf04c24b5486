/*
 * Carries search criteria within one organization: OU path, object type, object name and page
 * size.
 */
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class OrganizationObjectSearchModel
    {
        public int OrganizationId { get; set; }
        public string OuPath { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, and this class applies no minimum.
        /// </summary>
        public int PageSize { get; set; }
    }
}
