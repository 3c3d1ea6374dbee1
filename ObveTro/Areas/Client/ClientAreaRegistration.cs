/*
 * Maps the Client area's Web API route, so Client/api/Cart/{guid} reaches CartController with that
 * guid as id.
 */
using System.Web.Http;
using System.Web.Mvc;

namespace ObveTro.Areas.Client
{
    public class ClientAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Client";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // The id segment is optional, so one template serves both list and single-item
            // actions.
            context.Routes.MapHttpRoute(
                name: "Client_default",
                routeTemplate: "Client/api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
