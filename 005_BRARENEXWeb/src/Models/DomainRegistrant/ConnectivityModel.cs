/*
 * Holds the settings for connecting to a remote endpoint: address, port, credentials, an SSL flag,
 * and a certificate file name with its password.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.DomainRegistrant
{
    public class ConnectivityModel
    {
        public ConnectivityModel()
        {
        }
        public string Url { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool SslEncryption { get; set; }
        public string FileName { get; set; }
        public string CertificatePassword { get; set; }
    }
}
