// Stand-in for WebActivatorEx, which NuGet does not serve here: runs the methods that the
// assembly's PreApplicationStartMethod attributes name before the application starts, and those
// of its ApplicationShutdownMethod attributes when the application's domain unloads.
[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    using System;
    using System.Reflection;

    public abstract class ActivationMethodAttribute : Attribute
    {
        private readonly Type type;
        private readonly string methodName;

        protected ActivationMethodAttribute(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public void InvokeMethod()
        {
            type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : ActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : ActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            Assembly assembly = typeof(ActivationManager).Assembly;
            foreach (var start in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
                start.InvokeMethod();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (var stop in assembly.GetCustomAttributes<ApplicationShutdownMethodAttribute>())
                    stop.InvokeMethod();
            };
        }
    }
}
