/*
 * One key-value pair verification row, tying a pair's id and name to a provider, an owner and a
 * server, with file contents held as a string.
 */
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.KeyValuePairVerification
{
    public class KeyValuePairVerificationModel : TemplateModel
    {
        public int KeyValuePairId { get; set; }
        public string KeyValuePairName { get; set; }

        public string ProviderName { get; set; }
        public string FileContents { get; set; }

        public int OwnerId { get; set; }

        public int ProviderId { get; set; }

        public int ServerId { get; set; }
    }
}
