using System;

namespace BRARENEX.Web.Models.Websites
{
    /// <summary>A website of the panel as the API's websites routes give it (WebsiteDto).</summary>
    public class WebsiteModel
    {
        public int WebsiteId { get; set; }

        public string DisplayName { get; set; }

        public string DomainName { get; set; }

        public int OwnerId { get; set; }

        public string OwnerName { get; set; }

        public int ServerId { get; set; }

        public string ServerName { get; set; }

        public string IpAddress { get; set; }

        public string State { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
