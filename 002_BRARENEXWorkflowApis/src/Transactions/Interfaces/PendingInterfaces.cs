namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    // BaseController, AuthenticateAttribute and AuditAttribute name these interfaces. Their own first-commit files are
    // still on the not-built list (their DTOs are missing); those declarations are partial too, so they
    // join these when they come into the build.
    public partial interface IProviderTransaction { }

    public partial interface IHcConfigurationsTransaction { }

    public partial interface IAuditLogTransaction { }
}
