// Stands in for the WebApi.StructureMap package, which no registry here serves: hands Web API's
// service lookups to a StructureMap container, one nested container per request.
using StructureMap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Dependencies;

namespace WebApi.StructureMap
{
    public class DependencyResolver : IDependencyResolver
    {
        private readonly IContainer _container;

        public DependencyResolver(IContainer container)
        {
            _container = container;
        }

        public IDependencyScope BeginScope()
        {
            return new DependencyResolver(_container.GetNestedContainer());
        }

        public object GetService(Type serviceType)
        {
            // Web API asks for many services it can do without: an unknown one must give null.
            if (serviceType.IsAbstract || serviceType.IsInterface || !serviceType.IsClass)
                return _container.TryGetInstance(serviceType);
            return _container.GetInstance(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _container.GetAllInstances(serviceType).Cast<object>();
        }

        public void Dispose()
        {
            _container.Dispose();
        }
    }

    public static class DependencyScopeExtensions
    {
        public static T GetService<T>(this IDependencyScope scope)
        {
            return (T)scope.GetService(typeof(T));
        }
    }
}
