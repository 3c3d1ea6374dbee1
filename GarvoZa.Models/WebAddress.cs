/*
 * Builds the client API endpoint URLs once, by prefixing fixed paths with the server address read
 * from application settings.
 */
using GarvoZa.Models;
using System.Configuration;

namespace GarvoZa.Models
{
    public class WebAddress
    {
        /// <summary>
        /// Static initializers run in declaration order, so this field must stay first. If the
        /// ServerAdress setting is missing, ToString throws and the type fails to initialize.
        /// </summary>
        private static string ServeUri = ConfigurationManager.AppSettings["ServerAdress"].ToString();
        public static string OrdersAddress = ServeUri + @"/Client/api/Orders";
        public static string ActiveOrdersAddress = ServeUri + @"/Client/api/ActiveOrders";
        public static string OrderDetailsAddress = ServeUri + @"/Client/api/OrderDetails";
        public static string HistoricalOrdersAddress = ServeUri + @"/Client/api/HistoricalOrders";
        public static string CartAddress = ServeUri + @"/Client/api/Cart";
        public static string ValidateAddress = ServeUri + @"/Client/api/Validate";
        public static string ProductsAddress = ServeUri + @"/Client/api/Products";
        public static string ProductsCliAddress = ServeUri + @"/Client/api/CliProducts";
    }
}
