using System;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Services
{
    /// <summary>The kind of user a request comes from.</summary>
    public class ValidateUserTypeResult
    {
        public UserType UserType { get; set; }
    }

    /// <summary>
    /// What the API keeps of the signed-in user for the request being served (its session): the
    /// user, its kind and the ids of the permission categories its role or its own rows grant.
    /// BaseController.ValidateUserType() loads it; it lives on the thread serving the request.
    /// </summary>
    public static class SessionHelper
    {
        [ThreadStatic]
        private static int _userId;

        [ThreadStatic]
        private static UserType _userType;

        [ThreadStatic]
        private static byte[] _userPermissions;

        public static int UserId { get { return _userId; } }

        /// <summary>The company of the signed-in user: its owner.</summary>
        public static int CompanyId => new UnitOfWork().Repository<User>().Where(u => u.Id == _userId).Select(u => u.OwnerId).FirstOrDefault();

        public static UserType UserType { get { return _userType; } }

        public static byte[] UserPermissions { get { return _userPermissions ?? new byte[0]; } }

        internal static ValidateUserTypeResult Load(ApiUserContext user)
        {
            _userId = user.UserId;
            _userType = user.IsAdmin ? UserType.Administrator : UserType.Client;
            using (new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var roleId = uow.Repository<User>().Where(u => u.Id == user.UserId).Select(u => u.RoleId).FirstOrDefault();
                var byRole = uow.Repository<PermissionCategoryPermissions>()
                    .Where(p => p.RoleId == roleId && (p.AllocatedInput || p.AllocatedOutput || p.AllocatedPrint))
                    .Select(p => p.PermissionCategoryId).ToList();
                var byUser = uow.Repository<UserPermission>()
                    .Where(p => p.UserId == user.UserId && (p.AllocatedInput || p.AllocatedOutput || p.AllocatedPrint))
                    .Select(p => p.PermissionCategoryId).ToList();
                _userPermissions = byRole.Concat(byUser).Distinct().Where(id => id <= byte.MaxValue).Select(id => (byte)id).ToArray();
            }
            return new ValidateUserTypeResult { UserType = _userType };
        }
    }
}
