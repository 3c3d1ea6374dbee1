/*
 * Sets up the top-level Web API route and the JSON settings that every API controller's responses
 * go through.
 */
using System.Net.Http.Headers;
using System.Web.Http;
using Newtonsoft.Json;

namespace ObveTro
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API 路由
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );


            config.EnableSystemDiagnosticsTracing();
            // Objects mode writes $id and $ref markers, so graphs whose objects point back at each
            // other serialize without looping; clients must resolve those references.
            config.Formatters.JsonFormatter.SerializerSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            // With the XML formatter removed, every API response is JSON, whatever the Accept
            // header asks for.
            config.Formatters.Remove(config.Formatters.XmlFormatter);
        }
    }
}
