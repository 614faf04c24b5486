// Stand-in for the members of Autofac.Integration.WebApi (package Autofac.WebApi2, not served here)
// that the API calls: controller registration, the dependency resolver, the filter provider and the
// synchronous Autofac filter interfaces. Written from the callers in 002.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;
using System.Web.Http.Filters;
using Autofac.Builder;
using Autofac.Features.Metadata;
using Autofac.Features.Scanning;

namespace Autofac.Integration.WebApi
{
    public interface IAutofacAuthorizationFilter
    {
        void OnAuthorization(HttpActionContext actionContext);
    }

    public interface IAutofacActionFilter
    {
        void OnActionExecuting(HttpActionContext actionContext);

        void OnActionExecuted(HttpActionExecutedContext actionExecutedContext);
    }

    public static class RegistrationExtensions
    {
        internal const string ControllerTypeKey = "AutofacWebApiControllerType";

        public static IRegistrationBuilder<object, ScanningActivatorData, DynamicRegistrationStyle> RegisterApiControllers(this ContainerBuilder builder, params Assembly[] controllerAssemblies)
        {
            return builder.RegisterAssemblyTypes(controllerAssemblies)
                .Where(t => typeof(IHttpController).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller", StringComparison.Ordinal))
                .InstancePerLifetimeScope();
        }

        public static void RegisterWebApiFilterProvider(this ContainerBuilder builder, HttpConfiguration configuration)
        {
            configuration.Services.RemoveAll(typeof(IFilterProvider), p => p is ActionDescriptorFilterProvider);
            builder.Register(c => new AutofacWebApiFilterProvider(c.Resolve<ILifetimeScope>())).As<IFilterProvider>().SingleInstance();
        }

        public static IRegistrationBuilder<object, IConcreteActivatorData, SingleRegistrationStyle> AsWebApiAuthorizationFilterFor<TController>(this IRegistrationBuilder<object, IConcreteActivatorData, SingleRegistrationStyle> registration)
            where TController : IHttpController
        {
            return registration.As<IAutofacAuthorizationFilter>().WithMetadata(ControllerTypeKey, typeof(TController));
        }
    }

    /// <summary>Resolves controllers and services from a lifetime scope opened per request.</summary>
    public class AutofacWebApiDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _container;

        public AutofacWebApiDependencyResolver(ILifetimeScope container)
        {
            _container = container;
        }

        public object GetService(Type serviceType) => _container.ResolveOptional(serviceType);

        public IEnumerable<object> GetServices(Type serviceType) =>
            (IEnumerable<object>)_container.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));

        /// <summary>
        /// The child scope is untagged here, whereas the real resolver tags each request scope so
        /// that per-request registrations can match it.
        /// </summary>
        public IDependencyScope BeginScope() => new AutofacWebApiDependencyResolver(_container.BeginLifetimeScope());

        public void Dispose()
        {
            _container.Dispose();
        }

        internal ILifetimeScope LifetimeScope => _container;
    }

    /// <summary>
    /// Gives attribute filters their properties from the container and adds, for each controller,
    /// the authorization filters registered for it; those are resolved in the request's own scope.
    /// </summary>
    internal class AutofacWebApiFilterProvider : IFilterProvider
    {
        private readonly ILifetimeScope _root;
        private readonly ActionDescriptorFilterProvider _attributes = new ActionDescriptorFilterProvider();

        public AutofacWebApiFilterProvider(ILifetimeScope root)
        {
            _root = root;
        }

        public IEnumerable<FilterInfo> GetFilters(HttpConfiguration configuration, HttpActionDescriptor actionDescriptor)
        {
            var filters = _attributes.GetFilters(configuration, actionDescriptor).ToList();
            foreach (var filter in filters)
            {
                _root.InjectProperties(filter.Instance);
            }
            // Only container-registered authorization filters run, through one adapter added first
            // at controller scope; the Autofac package also runs its registered action, exception
            // and authentication filters, which nothing here calls.
            filters.Insert(0, new FilterInfo(new AuthorizationFilterAdapter(actionDescriptor.ControllerDescriptor.ControllerType), FilterScope.Controller));
            return filters;
        }
    }

    internal class AuthorizationFilterAdapter : AuthorizationFilterAttribute
    {
        private readonly Type _controllerType;

        public AuthorizationFilterAdapter(Type controllerType)
        {
            _controllerType = controllerType;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var scope = (actionContext.Request.GetDependencyScope() as AutofacWebApiDependencyResolver)?.LifetimeScope;
            if (scope == null)
            {
                return;
            }
            foreach (var filter in scope.Resolve<IEnumerable<Meta<IAutofacAuthorizationFilter>>>())
            {
                if (filter.Metadata.TryGetValue(RegistrationExtensions.ControllerTypeKey, out var type) && ((Type)type).IsAssignableFrom(_controllerType))
                {
                    filter.Value.OnAuthorization(actionContext);
                    if (actionContext.Response != null)
                    {
                        return;
                    }
                }
            }
        }
    }
}
