/*
 * Registers the Admin area's two routes: a Web API route for Admin/api/{controller}/{id} and an
 * MVC route for Admin/{controller}/{action}/{id} that falls back to the Index action.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ObveTro.Areas.Admin
{
    public class AdminAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Admin";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The API route goes straight into the shared route table, and because id is optional,
            // both Admin/api/AdStores and Admin/api/AdStores/{guid} reach the same controller.
            context.Routes.MapHttpRoute(
            name: "Admin_DefaultApi",
            routeTemplate: "Admin/api/{controller}/{id}",
            defaults: new { id = RouteParameter.Optional }
            );
            context.MapRoute(
                "Admin_default",
                "Admin/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
