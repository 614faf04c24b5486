/*
 * Groups a list of configuration item inputs with one user id.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    public class ConfigurationItemsInputModel
    {
        public int UserId { get; set; }

        public IList<ConfigurationItemInputModel> ConfigurationItems { get; set; }
    }
}
