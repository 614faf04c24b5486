/*
 * Static helpers for the Web API host: Autofac controller registration, billing currency lookups
 * and a string of server role numbers. Each currency lookup opens a UnitOfWorkScope, queries Users
 * through GenericUnitOfWorkHelper, reads the currency of the first billing record and completes
 * the scope before returning.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using Autofac;
using Autofac.Integration.WebApi;
using System.Reflection;
using BRARENEX.Common.Logging;
using System;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Core;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Amazon;
using WebGrease.Css.Extensions;
using System.Text;
using System.Net.Sockets;
using BRARENEX.Common.Helpers;
using System.Web;

namespace BRARENEX.Workflow.Apis.Helper
{
    public static class Helper
    {

        public static void RegisterTypes(ContainerBuilder builder, Assembly assembly)
        {
            // Keeps every referenced assembly that declares an ApiController subclass, so
            // controllers outside this project are registered too.
            var apiControllerAssemblies = System.Web.Compilation.BuildManager.GetReferencedAssemblies().Cast<System.Reflection.Assembly>()
            .Where(a => a.GetTypes().Any(t => t.IsSubclassOf(typeof(ApiController))));

            foreach (var apiControllerAssembly in apiControllerAssemblies)
                builder.RegisterApiControllers(apiControllerAssembly);
        }

        public static bool IsUserBillingEnabled(int userId)
        {
            return true;
        }

        public static Currency GetUserBillingCurrency(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                return GenericUnitOfWorkHelper<UserRepository, Users>.OnUnitOfWork(uow =>
                {
                    // The filter demands a billing record, so First has one to read for a matched
                    // user.
                    var currency = uow.Repositories
                        .Select(x => x.Id == userId && x.UserBillingInfoes.Any(), x => x.UserBillingInfoes)
                        .UserBillingInfoes.First().Currency;

                    // Completing only after the read means a throw leaves the scope uncompleted at
                    // disposal.
                    scope.Complete();
                    return currency;
                });
            }
            
        }

        public static Currency GetOwnerBillingCurrency(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                return GenericUnitOfWorkHelper<UserRepository, Users>.OnUnitOfWork(uow =>
                {
                    // Matches a product-owner user with billing data; the message is for FindOne
                    // when none exists.
                    var result = uow.Repositories.FindOne(x =>
                        x.IsProductOwner == true
                        && x.UserBillingInfoes.Any(), $"{nameof(uow.Repositories.FindOne)} couldn't find default billing currency");
                    var currency = result.UserBillingInfoes.First().Currency;
                    scope.Complete();
                    return currency;
                });
            }
        }

        public static string GetBlockedServerIps(string serverRole)
        {
            var builder = new StringBuilder();

            var whiteListedServers = new[] { ServerRole.APIServer, ServerRole.DataCaptureServer, ServerRole.TranscodingServer, ServerRole.Storage, ServerRole.StreamingServer };

            // Yields the numeric value of each ServerRole outside the list, ascending, each
            // comma-terminated: remaining values 2 and 5 give "2,5,"; none gives an empty string.
            Enum.GetValues(typeof (ServerRole))
            .Cast<ServerRole>()
            .Where(t => !whiteListedServers.Contains(t))
            .OrderBy(t => t)
            .Select(t => (int)t)
            .ToList()
            .ForEach(t => builder.Append(t + ","));

            return builder.ToString();
        }
    }
}
