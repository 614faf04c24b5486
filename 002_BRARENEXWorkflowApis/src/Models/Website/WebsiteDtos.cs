using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Website
{
    // The websites job's DTOs, written from WebsitesController, WebsiteIOController and the
    // transactions that read a website.

    public class WebsiteDto : StatusDto
    {
        public int WebsiteId { get; set; }
        public string DisplayName { get; set; }
        public string DomainName { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int ServerRoleId { get; set; }
        public string IpAddress { get; set; }
        public string Path { get; set; }
        public string SystemUserName { get; set; }
        public string SysUserPassword { get; set; }
        /// <summary>The site's state on its web server: Running or Stopped.</summary>
        public string State { get; set; }
        public int StatusId { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
