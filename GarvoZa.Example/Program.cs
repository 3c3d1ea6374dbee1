using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using GarvoZa.Models;
using GarvoZa.Models.Security;
using Newtonsoft.Json;

namespace GarvoZa.Example
{
    /// <summary>
    /// Signs a customer in, puts two products in the cart, places the order and reads it back, through
    /// WebAddress and the library's models. Usage: Example.exe EMAIL PASSWORD
    /// </summary>
    static class Program
    {
        static readonly HttpClient Client = new HttpClient();

        static int Main(string[] args)
        {
            WebUser user = Post<WebUser>(WebAddress.ValidateAddress, new WebUser { UserName = args[0], Password = args[1] });
            if (user == null || user.UserId == null)
            {
                Console.WriteLine("Sign-in refused for " + args[0]);
                return 1;
            }
            Console.WriteLine("Signed in: " + user.UserId + ", roles: " + string.Join(", ", Security.CreateRoleStringFromInt(user.Roles)));

            List<Product> products = Get<List<Product>>(WebAddress.ProductsAddress);
            Console.WriteLine("Products: " + string.Join(", ", products.Select(p => p.Name + " " + p.UnitPrice)));

            foreach (Product product in products.Take(2))
                Post<object>(WebAddress.CartAddress, new { CustomerId = user.UserId, product.ProductId, Quantity = 1 });
            Post<object>(WebAddress.OrdersAddress, user);

            List<Order> orders = Get<List<Order>>(WebAddress.ActiveOrdersAddress + "/" + user.UserId);
            Order order = orders.Last();
            Console.WriteLine("Active orders: " + orders.Count + "; the last, of " + order.Date + ", totals " + order.TotalAmount);
            foreach (OrderDetail line in Get<List<OrderDetail>>(WebAddress.OrderDetailsAddress + "/" + order.OrderId))
                Console.WriteLine("  " + products.Single(p => p.ProductId == line.ProductId).Name + " x" + line.Quantity + " at " + line.UnitPrice);
            return 0;
        }

        static T Get<T>(string address)
        {
            return JsonConvert.DeserializeObject<T>(Client.GetStringAsync(address).Result);
        }

        static T Post<T>(string address, object body)
        {
            HttpResponseMessage response = Client.PostAsJsonAsync(address, body).Result;
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
