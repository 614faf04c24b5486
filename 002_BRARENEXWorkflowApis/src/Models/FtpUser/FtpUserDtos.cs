using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Website;

namespace BRARENEX.Workflow.Apis.Models.FtpUser
{
    // The FTP users of a website (FtpUser rows, each an FTP user of the website's site on its web server).

    public class FtpUserDto : BRARENEX.Workflow.Apis.Models.Shared.StatusDto
    {
        public int FtpUserId { get; set; }
        public int WebsiteId { get; set; }
        [Required]
        public string FtpUserName { get; set; }
        public string Password { get; set; }
        /// <summary>The folder of the website the user sees (its root when none).</summary>
        public string HomeFolder { get; set; }
        /// <summary>Read, Write or ReadWrite (ReadWrite when none).</summary>
        public string Permission { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class FtpUserSearchDto : FilteredSearchDto
    {
        public int WebsiteId { get; set; }
    }

    public class FtpUsersDto : PagedItemsDto
    {
        public List<FtpUserDto> Items { get; set; }
    }

    public class UpdateFtpUserStatusDto
    {
        public int FtpUserId { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class UpdateFtpUserPasswordDto
    {
        public int FtpUserId { get; set; }
        [Required]
        public string Password { get; set; }
    }

    public class UpdateFtpUserPermissionDto
    {
        public int FtpUserId { get; set; }
        [Required]
        public string Permission { get; set; }
    }
}
