using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.MicrosoftAzure
{
    /// <summary>An Azure account to sign in with, and the step (Action) the form is at.</summary>
    public class MicrosoftAzureDto
    {
        [Required]
        public string UserName { get; set; }
        [Required]
        public string Password { get; set; }
        public string SubscriptionId { get; set; }
        public string Action { get; set; }
    }

    /// <summary>What the account holds: its subscriptions and the regions it runs machines in.</summary>
    public class MicrosoftAzureDetailsDto : StatusDto
    {
        public List<string> Subscriptions { get; set; }
        public List<string> Regions { get; set; }
    }

    /// <summary>An Azure image (OS template) asked about, and the step (Action) the form is at.</summary>
    public class AzureOsTemplateDto
    {
        [Required]
        public string OsTemplateName { get; set; }
        public string Action { get; set; }
    }

    /// <summary>The machines of the account made from the image, and their sizes.</summary>
    public class AzureOsTemplateDetailsDto : StatusDto
    {
        public string OsTemplateName { get; set; }
        public List<string> VirtualMachineGuids { get; set; }
        public List<string> InstanceSizes { get; set; }
    }

    public class AzureRegionsDto : StatusDto
    {
        public List<string> Regions { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class Office365AzureSpendingListDto : StatusDto
    {
    }
}

// Namespaces that MicrosoftAzureController imports and takes nothing from.
namespace BRARENEX.Provisioning.Dtos.ServerParams { }
namespace BRARENEX.Provisioning.Inputs.ServerParams { }
namespace BRARENEX.Provisioning.ServerRolesParams.Azure { }
namespace BRARENEX.Workflow.Apis.Processors.Interfaces { }
