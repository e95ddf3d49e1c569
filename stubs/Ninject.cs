// Stand-in for Ninject and Ninject.Web.Common, which no registry here serves: a kernel that builds a
// class through its widest constructor from its bindings, and a bootstrapper that hands it to MVC.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        Binding<T> Bind<T>();
        object Get(Type type);
    }

    public class Binding<T>
    {
        private readonly StandardKernel kernel;

        internal Binding(StandardKernel kernel)
        {
            this.kernel = kernel;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            kernel.Bindings[typeof(T)] = () => kernel.Get(typeof(TImplementation));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            kernel.Bindings[typeof(T)] = () => method(kernel);
        }
    }

    public class StandardKernel : IKernel
    {
        internal readonly Dictionary<Type, Func<object>> Bindings = new Dictionary<Type, Func<object>>();

        public Binding<T> Bind<T>()
        {
            return new Binding<T>(this);
        }

        /// <summary>
        /// The bound object, or a new one of a class built from the bindings; null for an unbound
        /// interface or abstract class, so MVC falls back to its own services.
        /// </summary>
        public object Get(Type type)
        {
            Func<object> make;
            if (Bindings.TryGetValue(type, out make))
            {
                return make();
            }
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (type.IsAbstract || constructor == null)
            {
                return null;
            }
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            Bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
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
            DependencyResolver.SetResolver(kernel.Get, type => new object[0]);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    /// <summary>
    /// Starts the module bound to IHttpModule in the kernel for each application instance.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            var module = (IHttpModule)new Bootstrapper().Kernel.Get(typeof(IHttpModule));
            if (module != null)
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Releases request-scoped objects at the end of a request; this kernel makes none.
    /// </summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Injects the application instance; it has nothing to inject here.
    /// </summary>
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
