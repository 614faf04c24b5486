/*
 * Describes one directory object: its names, address, description, enabled state and manager flag,
 * with its type held in two plain strings.
 */
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class OrganizationObjectModel
    {
        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        
        /// <summary>
        /// No set of allowed type values is enforced here.
        /// </summary>
        public string ObjectType { get; set; }
        public string ObjectDetailedType { get; set; }

        public bool IsManager { get; set; }
    }
}
