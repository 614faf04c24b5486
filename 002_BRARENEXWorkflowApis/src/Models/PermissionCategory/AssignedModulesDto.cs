/*
 * Answers a user's rights per module by calling the function supplied at construction on every
 * Get, with no caching, so each lookup runs the delegate again and returns whatever it returns.
 */
using System;

namespace BRARENEX.Workflow.Apis.Models.PermissionCategory
{
    /// <summary>A user's rights by module name.</summary>
    public class AssignedModulesDto
    {
        private readonly Func<string, UserPermissionDto> _rights;

        public AssignedModulesDto(Func<string, UserPermissionDto> rights)
        {
            _rights = rights;
        }

        public UserPermissionDto Get(string moduleName) => _rights(moduleName);
    }
}
