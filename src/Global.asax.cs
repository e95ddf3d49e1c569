/*
 * Sets up the application at start: Web API, global MVC filters and routes, then account storage
 * in the Database2 connection's Users table (Id, UserName), creating missing tables.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using WebMatrix.WebData;

namespace Online_Book_Store_Project
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            WebSecurity.InitializeDatabaseConnection("Database2", "Users", "Id", "UserName", true);
        }
    }
}
