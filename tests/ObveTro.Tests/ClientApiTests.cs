/*
 * Integration tests that call the Client HTTP API of the back end shared through the BackEnd class
 * fixture. Each test first builds its own customers, products, stores, stock or orders with the
 * Data helpers and the Admin API, using names from Data.Unique. It then checks the Client
 * endpoints for product listing, the cart's lifecycle, turning a cart into an order, active and
 * historical orders, and sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using ObveTro.Areas.Client.Controllers;
using ObveTro.Models;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>The Client API, on customers and products made through the Admin API.</summary>
    public class ClientApiTests : IClassFixture<BackEnd>
    {
        readonly BackEnd api;

        public ClientApiTests(BackEnd api) { this.api = api; }

        /// <summary>
        /// Makes a new customer with a Data.Unique email and fixed coordinates. The cart and
        /// sign-in tests then authenticate these customers with the password client1.
        /// </summary>
        Customer Customer() { return Data.Customer(api, Data.Unique("client") + "@x.cat", "41.39", "2.16"); }

        List<Cart> AddToCart(Customer customer, Product product, int quantity)
        {
            // Posts the customer, product and quantity, and reads the response as the customer's
            // whole list of cart lines, not just the line that was added.
            return api.Post("/Client/api/Cart", new { customer.CustomerId, product.ProductId, Quantity = quantity }).ToObject<List<Cart>>();
        }

        [DbFact]
        public void Active_products_are_listed_with_stock_summed_over_stores()
        {
            var product = Data.Product(api, Data.Unique("Cadira"));
            var hidden = Data.Product(api, Data.Unique("Retirat"));
            // Hides the second product by setting Active to false through the Admin API, sending
            // only its id and name.
            api.Put("/Admin/api/AdProducts/" + hidden.ProductId, new { hidden.ProductId, hidden.Name, Active = false });
            foreach (var store in new[] { Data.Store(api, Data.Unique("A"), "41.1", "2.1"), Data.Store(api, Data.Unique("B"), "41.2", "2.2") })
            {
                // Puts 4 units of each product in each of the two stores, so the visible product's
                // expected QuantityMax is 4 + 4 = 8.
                Data.Stock(api, store, product, 4);
                Data.Stock(api, store, hidden, 4);
            }

            // Both listing endpoints must sum stock over stores and leave out inactive products in
            // the same way.
            foreach (string list in new[] { "/Client/api/Products", "/Client/api/CliProducts" })
            {
                var products = api.Get<List<CartModel>>(list);
                Assert.Equal(8, products.Single(p => p.ProductId == product.ProductId).QuantityMax);
                Assert.DoesNotContain(products, p => p.ProductId == hidden.ProductId);
            }
            var one = api.Get<CartModel>("/Client/api/CliProducts/" + product.ProductId);
            Assert.Equal((product.Name, product.UnitPrice, 8), (one.Name, one.UnitPrice, one.QuantityMax));
        }

        [DbFact]
        public void The_cart_adds_lines_and_quantities_lists_names_and_is_emptied()
        {
            var customer = Customer();
            var chair = Data.Product(api, Data.Unique("Cadira"));
            var lamp = Data.Product(api, Data.Unique("Llum"));
            // Adding the chair twice merges into one line with quantity 1 + 2 = 3, so the lamp
            // makes only the second line, not the third.
            AddToCart(customer, chair, 1);
            AddToCart(customer, chair, 2);
            var lines = AddToCart(customer, lamp, 1);
            Assert.Equal(2, lines.Count);

            var cart = api.Get<List<Cart>>("/Client/api/Cart/" + customer.CustomerId);
            var chairs = cart.Single(c => c.ProductId == chair.ProductId);
            Assert.Equal((chair.Name, 3, chair.UnitPrice), (chairs.Name, chairs.Quantity, chairs.UnitPrice));

            // A single line is removed through CliProducts by its CartId, not by the product id.
            api.Delete("/Client/api/CliProducts/" + chairs.CartId);
            Assert.Equal(lamp.Name, Assert.Single(api.Get<List<Cart>>("/Client/api/Cart/" + customer.CustomerId)).Name);

            // Sends DELETE to the cart with an optional Basic header, the UTF-8 bytes of
            // "email:password:customerId" in base64.
            Func<string, HttpResponseMessage> empty = credentials =>
            {
                var request = new HttpRequestMessage(HttpMethod.Delete, api.Address + "/Client/api/Cart");
                if (credentials != null)
                    request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
                return api.Http.SendAsync(request).Result;
            };
            var other = Customer();
            // Another customer's email paired with this customer's id gets 401. A request with no
            // header also fails, and the cart keeps its one line.
            Assert.Equal(HttpStatusCode.Unauthorized, empty(other.Email + ":client1:" + customer.CustomerId).StatusCode);
            Assert.False(empty(null).IsSuccessStatusCode);
            Assert.Single(api.Get<List<Cart>>("/Client/api/Cart/" + customer.CustomerId));
            Assert.True(empty(customer.Email + ":client1:" + customer.CustomerId).IsSuccessStatusCode);
            // Once the cart is emptied, the cart GET deserializes to null rather than to an empty
            // list.
            Assert.Null(api.Get<List<Cart>>("/Client/api/Cart/" + customer.CustomerId));

            // A random Guid names no product, so adding it to the cart must fail.
            var unknown = new StringContent(JsonConvert.SerializeObject(new { customer.CustomerId, ProductId = Guid.NewGuid(), Quantity = 1 }), Encoding.UTF8, "application/json");
            Assert.False(api.Http.PostAsync(api.Address + "/Client/api/Cart", unknown).Result.IsSuccessStatusCode);
        }

        [DbFact]
        public void An_order_is_made_from_the_cart_and_its_lines_are_read()
        {
            var customer = Customer();
            var chair = Data.Product(api, Data.Unique("Cadira"));
            var lamp = Data.Product(api, Data.Unique("Llum"));
            AddToCart(customer, chair, 2);
            AddToCart(customer, lamp, 1);

            // Placing the order takes the customer's id as UserId and consumes the cart, which
            // then reads as null.
            api.Post("/Client/api/Orders", new { UserId = customer.CustomerId });
            Assert.Null(api.Get<List<Cart>>("/Client/api/Cart/" + customer.CustomerId));
            var order = Assert.Single(api.Get<List<Order>>("/Client/api/ActiveOrders/" + customer.CustomerId));
            // Two chairs and one lamp are expected to total three chair prices, so this check
            // depends on Data.Product giving both products the same unit price.
            Assert.Equal(3 * chair.UnitPrice, order.TotalAmount);

            var lines = api.Get<List<OrderDetailAPI>>("/Client/api/OrderDetails/" + order.OrderId);
            // Both sides are sorted "name xN" strings, so the order in which lines are returned
            // does not matter.
            Assert.Equal(new[] { chair.Name + " x2", lamp.Name + " x1" }.OrderBy(l => l),
                lines.Select(l => l.ProductName + " x" + l.Quantity).OrderBy(l => l));
        }

        [DbFact]
        public void Undelivered_orders_are_active_by_date_and_delivered_ones_historical()
        {
            var customer = Customer();
            var product = Data.Product(api, Data.Unique("Sofa"));
            var first = Data.Order(api, customer, product, 1);
            var second = Data.Order(api, customer, product, 2);

            // Undelivered orders come back in the order they were created, first then second.
            Assert.Equal(new[] { first.OrderId, second.OrderId },
                api.Get<List<Order>>("/Client/api/ActiveOrders/" + customer.CustomerId).Select(o => o.OrderId));
            Assert.Empty(api.Get<List<OrdersAPI>>("/Client/api/HistoricalOrders/" + customer.CustomerId));

            // Writing a Delivery time straight into the Orders table moves that order from the
            // active list to the historical one, which returns the time unchanged.
            api.Sql("UPDATE Orders SET Delivery = '2026-01-02 10:00:00' WHERE OrderId = '" + first.OrderId + "'");
            Assert.Equal(second.OrderId, Assert.Single(api.Get<List<Order>>("/Client/api/ActiveOrders/" + customer.CustomerId)).OrderId);
            var delivered = Assert.Single(api.Get<List<OrdersAPI>>("/Client/api/HistoricalOrders/" + customer.CustomerId));
            Assert.Equal((first.OrderId, new DateTime(2026, 1, 2, 10, 0, 0)), (delivered.OrderId, delivered.Delivery.Value));
        }

        [DbFact]
        public void A_customer_signs_in_with_email_and_password()
        {
            var customer = Customer();
            var user = api.Post("/Client/api/Validate", new { UserName = customer.Email, Password = "client1" }).ToObject<WebUser>();
            Assert.Equal(customer.CustomerId, user.UserId);
            // A wrong password still returns a WebUser, but with a null UserId instead of an error
            // status.
            var wrong = api.Post("/Client/api/Validate", new { UserName = customer.Email, Password = "wrong" }).ToObject<WebUser>();
            Assert.Null(wrong.UserId);
        }
    }
}
