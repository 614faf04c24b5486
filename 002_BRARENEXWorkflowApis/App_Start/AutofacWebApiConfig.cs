/*
 * Builds the Autofac container for Web API at start-up and publishes it both to Web API and to the
 * shared DependencyResolver. Transactions are the non-abstract types directly in
 * BRARENEX.Workflow.Apis.Transactions. Each is exposed under every interface whose name ends in
 * Transaction, with one instance per lifetime scope and property injection that tolerates cycles
 * between transactions. IMapper resolves to the static Mapper.Instance, which is usable only after
 * AutoMapperConfig.Initialize.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using Autofac;
using Autofac.Integration.WebApi;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis
{
    public class AutofacWebApiConfig
    {
        /// <summary>
        /// Null until Initialize builds it; the shared resolver lambda reads it on every call.
        /// </summary>
        public static IContainer Container;

        public static void Initialize(HttpConfiguration config)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var builder = new ContainerBuilder();
            builder.RegisterApiControllers(assembly).PropertiesAutowired();
            // Required for the AuthenticateAttribute registration below to reach controllers;
            // without this provider, that filter is never applied.
            builder.RegisterWebApiFilterProvider(config);
            // Each transaction by the I...Transaction interfaces it implements; the transaction's
            // name is what TransactionBase's constructor takes as transectionName (HcConfigurationsTransection
            // spells it so).
            builder.RegisterAssemblyTypes(assembly)
                .Where(t => t.Namespace == "BRARENEX.Workflow.Apis.Transactions" && !t.IsAbstract && (t.Name.EndsWith("Transaction", StringComparison.Ordinal) || t.Name.EndsWith("Transection", StringComparison.Ordinal)))
                .As(t => t.GetInterfaces().Where(i => i.Name.EndsWith("Transaction", StringComparison.Ordinal)))
                .WithParameter((p, c) => p.Name == "transectionName", (p, c) => p.Member.DeclaringType.Name)
                .PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies)
                .InstancePerLifetimeScope();
            builder.Register(c => AutoMapper.Mapper.Instance).As<AutoMapper.IMapper>();
            // Every request to a controller is authenticated first; the filter keeps per-request state.
            builder.Register(c => new AuthenticateAttribute(c.Resolve<ITokenTransaction>(), c.Resolve<IUserTransaction>(), c.ResolveOptional<IHcConfigurationsTransaction>()))
                .AsWebApiAuthorizationFilterFor<ApiController>()
                .InstancePerLifetimeScope();
            Container = builder.Build();
            // Code outside Web API resolves from the root container here, so a per-lifetime-scope
            // transaction obtained this way is one shared root instance, not the request's.
            BRARENEX.Common.Helpers.DependencyResolver.Resolver = t => Container.Resolve(t);
            // Web API then opens a child scope for each request, giving each request its own
            // transactions and filter.
            config.DependencyResolver = new AutofacWebApiDependencyResolver(Container);
        }
    }
}
