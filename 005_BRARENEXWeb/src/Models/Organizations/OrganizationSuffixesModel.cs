/*
 * Returns an organization's suffix list along with its status.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationSuffixesModel : StatusModel
    {
        public OrganizationSuffixesModel() { }


        public IList<string> OrganizationSuffixes { get; set; }

        /// <summary>
        /// ADSuffixes is another name for OrganizationSuffixes and is skipped by Json.NET, so
        /// serialized output holds the list only once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IList<string> ADSuffixes { get { return OrganizationSuffixes; } set { OrganizationSuffixes = value; } }
    }
}
