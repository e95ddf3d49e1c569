// Stand-in for WebActivator, which no registry here serves: before the site starts, calls each
// method that a bin assembly marks with PreApplicationStartMethod, and when it ends, each marked
// with ApplicationShutdownMethod.
using System;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivator.ActivationManager), "Run")]

namespace WebActivator
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public abstract class MethodAttribute : Attribute
    {
        protected MethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public class PreApplicationStartMethodAttribute : MethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    public class ApplicationShutdownMethodAttribute : MethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        /// <summary>
        /// Only start and shutdown methods run; WebActivator also offers
        /// PostApplicationStartMethod, which has no counterpart here.
        /// </summary>
        public static void Run()
        {
            Call<PreApplicationStartMethodAttribute>();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Call<ApplicationShutdownMethodAttribute>();
        }

        private static void Call<T>() where T : MethodAttribute
        {
            foreach (var a in BuildManager.GetReferencedAssemblies().Cast<Assembly>().SelectMany(x => x.GetCustomAttributes<T>()))
            {
                a.Type.GetMethod(a.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            }
        }
    }
}
