namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    // BaseController, AuthenticateAttribute and AuditAttribute name these interfaces. Their own first-commit files are
    // still on the not-built list (their DTOs are missing); those declarations are partial too, so they
    // join these when they come into the build.
    public partial interface IProviderTransaction { }

    public partial interface IHcConfigurationsTransaction { }

    public partial interface IAuditLogTransaction { }

    // ServerRolesController and IOController take it (optional: none is registered until its class is built) and
    // calls none of its members; its own first-commit file joins this one once it is made partial.
    public partial interface IVirtualizationServerTransaction { }
}
