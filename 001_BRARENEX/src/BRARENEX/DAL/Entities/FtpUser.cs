using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// An FTP user of a website, kept on the website's web server by its user name.
    /// </summary>
    public class FtpUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public int WebsiteId { get; set; }
        public string UserName { get; set; }
        public string HomeFolder { get; set; }
        /// <summary>Read, Write or ReadWrite.</summary>
        public string Permission { get; set; }
        public bool IsEnabled { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
