using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Amazon
{
    /// <summary>An Amazon account to sign in with (its access key and secret), and the step (Action) the form is at.</summary>
    public class AmazonDto
    {
        [Required]
        public string AccessKeyId { get; set; }
        [Required]
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
        public string Action { get; set; }
    }

    /// <summary>What the account holds: the regions it runs instances in.</summary>
    public class AmazonSettingsDto
    {
        public List<string> Regions { get; set; }
    }

    public class AmazonDetailsDto : StatusDto
    {
        public AmazonSettingsDto Results { get; set; }
    }
}
