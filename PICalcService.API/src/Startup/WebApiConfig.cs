/*
 * Registers attribute routes first, then a conventional fallback route.
 */
using System.Web.Http;

namespace PICalcService.API.Startup
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            // For example, api/orders/5 selects OrdersController with id 5, and api/orders matches
            // without an id.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
