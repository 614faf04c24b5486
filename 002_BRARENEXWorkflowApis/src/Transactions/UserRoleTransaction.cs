/*
 * Reads user roles from the database and maps them to a UserRolesDto that carries the roles, their
 * count and an OK code. GetRoles asks with owner 0 and a fixed true flag. GetAllUserRoles first
 * reads the owner's details and sets that flag only when the owner's role is SuperAdmin or Admin.
 * When GetAllUserRoles fails, it mails an action log built from the current HTTP request and then
 * rethrows the exception.
 */
using System.Net.Http;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common;
using BRARENEX.Common.Constants;
using BRARENEX.Common.ErrorLog;
using BRARENEX.DAL;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Runtime.CompilerServices;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class UserRoleTransaction : TransactionBase, IUserRoleTransaction
    {
        public UserRoleTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Every role, or the role of the name the flag gives.</summary>
        public UserRolesDto GetRoles(string flag)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    // Owner 0 and a fixed last argument of true; GetAllUserRoles works that
                    // argument out from the owner's role instead.
                    return ToDto(DAL.UserRole.GetAllUserRoles(dbContext, 0, flag, true));
                }
            }
        }

        private static UserRolesDto ToDto(System.Collections.Generic.List<BRARENEX.DAL.Entities.UserRole> roles)
        {
            // TotalRecords is simply the number of roles in the list that is mapped.
            return new UserRolesDto
            {
                UserRoles = roles.ConvertAll(r => new UserRoleDto { UserRoleId = r.Id, Name = r.Name }),
                TotalRecords = roles.Count,
                Code = ((int)System.Net.HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserRolesDto GetAllUserRoles(int ownerId, string flag ="")
        {
            try
            {
                using (var dbScope = new UnitOfWorkScope())
                {
                    using (var dbContext = dbScope.CreateContext())
                    {
                        try
                        {
                            // The owner's own role decides the last argument passed below: true
                            // only for SuperAdmin or Admin.
                            var userDetails = DAL.UserDetail.GetUserDetailByUserId(dbContext, ownerId,"","GET_USER_ROLE");
                            var IsPlateformAdmin = userDetails.UserRoleId == CConstants.SuperAdmin ||
                                            userDetails.UserRoleId == CConstants.Admin;
                            return ToDto(DAL.UserRole.GetAllUserRoles(dbContext, ownerId, flag, IsPlateformAdmin));
                        }
                        catch (System.Exception ex)
                        {
                            // Builds an action log of the failure from the current request; it
                            // reads HttpContext.Current, which is set only while a request is
                            // being served.
                            HcUserActionLog obj = new HcUserActionLog();
                            obj.FkUserId = ownerId;
                            obj.ActionName = "Get User Roles";
                            obj.Browser = HttpContext.Current.Request.Browser.Browser + "-" + HttpContext.Current.Request.Browser.Version + "-" + HttpContext.Current.Request.Browser.Capabilities;
                            obj.FromWhere = "Website";
                            obj.Platform = "";
                            obj.ServiceType = "MVC2";
                            obj.Environment = Config.GetAppConfigValues().EnvType;
                            EmailHelper.SendHcUserActionLogErrorMail(obj, HttpContext.Current.Request.Url.ToString(), ex.Message, ex.StackTrace, ex.Source);
                            // Rethrows the original exception after the mail is sent; the outer
                            // catch then rethrows it again unchanged.
                            throw;
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                throw;
            }
        }
    }
}
