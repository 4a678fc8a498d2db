/*
 * Sets up the application at startup: turns off database initialization for the context, registers
 * areas, and maps two routes in order.
 */
using System.Data.Entity;
using System.Web.Mvc;
using System.Web.Routing;
using Kodlarim.Models;

namespace Kodlarim
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            Database.SetInitializer<ApplicationDbContext>(null);
            AreaRegistration.RegisterAllAreas();
            // Mapped before Default so Post/5/my-title reaches Details; a non-numeric id falls
            // through to Default.
            RouteTable.Routes.MapRoute("Post", "Post/{id}/{postTitle}", new { controller = "Post", action = "Details" }, new { id = @"\d+" });
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Post", action = "Index", id = UrlParameter.Optional });
        }
    }
}
