/*
 * Calls UserPermissionsTransaction.ValidateUserRolePermissions directly, without going through the
 * API. A user of role 8 and a permission category granted to role 8 with AllocatedOutput set are
 * committed first. GET and POST are then validated. The test expects read to be allowed but
 * neither create nor update, and expects exactly one UserPermission row with AllocatedOutput set
 * for that user and category afterwards.
 */
using System;
using System.Linq;
using System.Net.Http;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>UserPermissionsTransaction over the data layer's static helpers.</summary>
    public class UserPermissionsTests
    {
        public UserPermissionsTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        [Fact]
        public void A_role_grant_answers_by_verb_and_is_copied_into_a_personal_row()
        {
            User user;
            PermissionCategory permission;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Random user and category names ensure the count below can only match rows made
                // by this test.
                user = uow.Repository<User>().Add(new User { UserName = "perm-" + Guid.NewGuid().ToString("N"), RoleId = 8, IsActive = true, CreatedDate = DateTime.Now });
                permission = uow.Repository<PermissionCategory>().Add(new PermissionCategory { Name = "perm-" + Guid.NewGuid().ToString("N") });
                uow.Repository<PermissionCategoryPermissions>().Add(new PermissionCategoryPermissions { PermissionCategoryId = permission.Id, RoleId = 8, AllocatedOutput = true });
                scope.Complete();
            }
            var transaction = new UserPermissionsTransaction(null, "UserPermissions");

            var read = transaction.ValidateUserRolePermissions(user.Id, permission.Name, HttpMethod.Get);
            var create = transaction.ValidateUserRolePermissions(user.Id, permission.Name, HttpMethod.Post);

            Assert.True(read.Read);
            Assert.False(create.Create || create.Update);
            // Counted after both validate calls: the grant must be copied only once, not once per
            // call.
            Assert.Equal(1, new UnitOfWork().Repository<UserPermission>().Count(p => p.UserId == user.Id && p.PermissionCategoryId == permission.Id && p.AllocatedOutput));
        }
    }
}
