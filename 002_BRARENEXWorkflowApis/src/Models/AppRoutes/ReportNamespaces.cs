// Namespaces the report routes import; their models live in Models.Report, Models.BandWidthUsage
// and Models.ExchangeServer.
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
