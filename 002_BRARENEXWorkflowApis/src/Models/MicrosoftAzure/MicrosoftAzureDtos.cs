// The types that IMicrosoftAzureTransaction's Azure members take and answer. Only their names are
// written here, so that the interface compiles for the Office 365 member it also holds; the Azure
// members and what these types carry belong to the public-cloud area, which completes them.
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.MicrosoftAzure
{
    public class MicrosoftAzureDto
    {
    }

    public class MicrosoftAzureDetailsDto : StatusDto
    {
    }

    public class AzureOsTemplateDto
    {
    }

    public class AzureOsTemplateDetailsDto : StatusDto
    {
    }

    public class AzureRegionsDto : StatusDto
    {
    }

    public class Office365AzureSpendingListDto : StatusDto
    {
    }
}
