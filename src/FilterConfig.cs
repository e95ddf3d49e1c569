/*
 * Adds HandleErrorAttribute to all MVC actions, so unhandled exceptions show the error view when
 * custom errors are enabled.
 */
using System.Web;
using System.Web.Mvc;

namespace Online_Book_Store_Project
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
