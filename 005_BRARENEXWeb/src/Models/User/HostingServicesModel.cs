/*
 * Models a status-bearing list of hosting services, each with its names, description and server
 * role, plus its own status fields.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.User
{
    public class HostingServicesModel : StatusModel
    {
        public IList<HostingServiceModel> HostingServices { get; set; }
    }

    public class HostingServiceModel : StatusModel
    {
        public int HostingServiceId { get; set; }
        public string SystemName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string ServerRole { get; set; }
        /// <summary>
        /// Starts false until a caller sets it.
        /// </summary>
        public bool IsChecked { get; set; } = false;
    }
}
