// Stand-in for Ninject, which NuGet does not serve here: only the members that
// App_Start/NinjectWebCommon.cs uses. The bindings are handed on to
// Microsoft.Extensions.DependencyInjection, which builds the objects.
namespace Ninject
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Extensions.DependencyInjection;

    public interface IKernel : IDisposable
    {
        IBindingToSyntax<T> Bind<T>();
        object Get(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;
        void ToMethod(Func<IKernel, T> method);
    }

    public class StandardKernel : IKernel
    {
        private readonly ServiceCollection services = new ServiceCollection();
        private ServiceProvider provider;

        private ServiceProvider Provider
        {
            get { return provider ?? (provider = services.BuildServiceProvider()); }
        }

        public IBindingToSyntax<T> Bind<T>()
        {
            return new Binding<T>(this);
        }

        // Like Ninject, a concrete class that has no binding is built with its constructor's bindings.
        public object Get(Type service)
        {
            object instance = Provider.GetService(service);
            if (instance == null && service.IsClass && !service.IsAbstract && !service.ContainsGenericParameters)
                instance = ActivatorUtilities.CreateInstance(Provider, service);
            return instance;
        }

        public IEnumerable<object> GetAll(Type service)
        {
            return Provider.GetServices(service);
        }

        public void Dispose()
        {
            if (provider != null)
                provider.Dispose();
        }

        private class Binding<T> : IBindingToSyntax<T>
        {
            private readonly StandardKernel kernel;

            public Binding(StandardKernel kernel)
            {
                this.kernel = kernel;
            }

            public void To<TImplementation>() where TImplementation : T
            {
                kernel.services.AddTransient(typeof(T), typeof(TImplementation));
            }

            public void ToMethod(Func<IKernel, T> method)
            {
                kernel.services.AddTransient(typeof(T), provider => method(kernel));
            }
        }
    }
}
