/*
 * Carries server-to-user assignment data for a view: each entry pairs one server with one user,
 * and the collection model holds assigned servers, assigned users, a record total and the
 * available servers.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;


namespace BRARENEX.Web.Models.CustomerSettings
{
    public class DedicatedServerSettingModel : TemplateModel
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int UserId { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Both flags start true, so a newly built entry counts as shared and selected until
        /// something sets them otherwise.
        /// </summary>
        public Boolean IsShared { get; set; } = true;
        public Boolean IsSelected { get; set; } = true;
    }

    public class DedicatedServerSettingsModel : TemplateModel
    {
        public IList<DedicatedServerSettingModel> AssignedServers { get; set; }
        public IList<DedicatedServerSettingModel> AssignedUsers { get; set; }
        public int TotalRecords { get; set; }
        public ServersModel AvailabeServers { get; set; }
        public string UserName { get; set; }
        public int UserId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }

        public IList<string> DedicateServer { get; set; }
    }
}
