/*
 * Sets up dependency injection with Ninject: WebActivator calls Start before the application
 * starts and Stop when it shuts down. Start registers the per-request and Ninject HTTP modules,
 * then has the bootstrapper build the kernel through CreateKernel. CreateKernel adds the framework
 * bindings and then the application's own store bindings, which supply the IUserStore and
 * IBookStore that the controllers' constructors ask for.
 */
[assembly: WebActivator.PreApplicationStartMethod(typeof(Online_Book_Store_Project.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivator.ApplicationShutdownMethodAttribute(typeof(Online_Book_Store_Project.App_Start.NinjectWebCommon), "Stop")]

namespace Online_Book_Store_Project.App_Start
{
	using System;
	using System.Web;
    using System.Web.Http;
    using Microsoft.Web.Infrastructure.DynamicModuleHelper;
    using Online_Book_Store_Project.Models;
	using Ninject;
	using Ninject.Web.Common;

    public static class NinjectWebCommon 
    {
        /// <summary>
        /// One bootstrapper serves the whole process, so the kernel that Start builds is the same
        /// one that Stop shuts down.
        /// </summary>
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start() 
        {

            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            bootstrapper.Initialize(CreateKernel);
        }


  
        /// <summary>
        /// Stops the application.
        /// </summary>
        public static void Stop()
        {
            bootstrapper.ShutDown();
        }
        
        /// <summary>
        /// Creates the kernel that will manage your application.
        /// </summary>
        /// <returns>The created kernel.</returns>
        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
            kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

            RegisterServices(kernel);
        
            return kernel;
        }

        /// <summary>
        /// Load your modules or register your services here!
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        private static void RegisterServices(IKernel kernel)
        {
            // No scope is given, so Ninject creates a new store for each injection.
            kernel.Bind<IUserStore>().To<UserStore>();
            kernel.Bind<IBookStore>().To<BookStore>();
        }        
    }
}
