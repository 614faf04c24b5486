// Namespaces the report and gateway routes import; their models live in Models.Report,
// Models.BandWidthUsage, Models.ExchangeServer and Models.Gateway.
namespace BRARENEX.Workflow.Apis.Models.AppRoutes
{
}

namespace BRARENEX.Workflow.Apis.Models.UserPermission
{
}

namespace BRARENEX.Workflow.Apis.Models.Billing
{
}

namespace BRARENEX.Workflow.Apis.Services.ProvisioningOperations
{
}

namespace BRARENEX.Workflow.BillingAmazon
{
}

// Namespaces the gateway routes import.
namespace BRARENEX.Provisioning.Endpoints.Helpers
{
}

namespace BRARENEX.Workflow.Amazon
{
}
