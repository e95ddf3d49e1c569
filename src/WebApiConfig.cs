/*
 * Maps Web API requests of the form api/{controller}/{id} to controllers with id optional, so both
 * api/items and api/items/5 match.
 */
using System.Net.Http;
using System.Web.Http;

namespace Online_Book_Store_Project
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
