// Stand-in for Ninject.Web.Common, with the part of Ninject.MVC5 that makes the kernel
// MVC's dependency resolver; NuGet does not serve them here. Only the members that
// App_Start/NinjectWebCommon.cs uses.
namespace Ninject.Web.Common
{
    using System;
    using System.Web;
    using System.Web.Mvc;

    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(kernel.Get, kernel.GetAll);
        }

        public void ShutDown()
        {
            kernel.Dispose();
            kernel = null;
        }
    }

    // Starts the IHttpModules bound in the kernel for each HttpApplication.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll(typeof(IHttpModule)))
                module.Init(context);
        }

        public void Dispose()
        {
        }
    }

    // Plain stand-ins: every binding here is transient, so no request keeps objects to release.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }
}
