using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>The Exchange part of an organization's stats: the certificates of the Exchange roles and their summary (encrypted).</summary>
    public class ExchangeDashboardDto
    {
        public IEnumerable<CertificateDto> Certificates { get; set; }
        public string Sslcerts { get; set; }
    }

    public class CertificateDto
    {
        public string Name { get; set; }
        public string[] CertificateVips { get; set; }
        public string[] CertificateFqdns { get; set; }
    }
}
