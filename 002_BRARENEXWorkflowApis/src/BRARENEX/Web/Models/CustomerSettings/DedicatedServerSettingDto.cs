/*
 * Carries one server-user pairing with display names, inherited status fields and an IsShared flag
 * that starts true unless set.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Web.Models.CustomerSettings
{
    public class DedicatedServerSettingDto : StatusDto
    {
        public int ServerId { get; set; }

        public string ServerName { get; set; }

        public int UserId { get; set; }

        public string Username { get; set; }

        public bool IsShared { get; set; } = true;
    }
}
