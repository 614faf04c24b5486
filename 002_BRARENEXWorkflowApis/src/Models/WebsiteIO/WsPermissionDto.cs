/*
 * Carries a permission's target path and user; Path mirrors TargetPath, and the handler and server
 * address are skipped by data-contract serialization.
 */
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.WebsiteIO
{
    public class WsPermissionDto
    {
        public string TargetPath { get; set; }

        public string Path => TargetPath;
        public string Username { get; set; }
        [IgnoreDataMemberAttribute]
        public string PhpHandler { get; set; }
        [IgnoreDataMemberAttribute]
        public string WebServerIp { get; set; }
    }
}
