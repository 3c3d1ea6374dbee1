/*
 * Turns a customer's cart into an order: Post reads the user from the JSON body, loads that user's
 * cart rows, copies each into an order detail while summing the total, removes the cart rows, and
 * saves everything with one SaveChanges call. The context lives as long as the controller and is
 * released in Dispose.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Net.Http;

namespace ObveTro.Areas.Client.Controllers
{
    public class OrdersController : ApiController
    {
        /// <summary>
        /// One context per controller instance, so all changes made in Post are committed together.
        /// </summary>
        private DbContextAPI
            _db = new DbContextAPI();

        // /api/client/orders/id
        public IEnumerable<Order> Get(Guid id)
        {
            return null;
        }

        //api/client/order
        public void Post([FromBody]object value)
        {
            WebUser webClient = JsonConvert.DeserializeObject<WebUser>(value.ToString());
            List<Cart> cart = _db.Carts.Where(m => m.CustomerId == webClient.UserId).ToList();

            // An empty cart creates no order and saves nothing.
            if ( cart.Count > 0)
            {
                Order order = new Order()
                {
                    OrderId = Guid.NewGuid(),
                    CustomerId = webClient.UserId.Value,
                    Date = DateTime.Now,
                    Delivery = null,
                    EstimatedDelivery = null,
                    StoreId = null,
                    TotalAmount = 0.0,
                    OrderDetails = new List<OrderDetail>()
                };

                foreach  (Cart item in cart.ToList())
                {
                    OrderDetail orderDetail = new OrderDetail()
                    {
                        OrderDetailId = Guid.NewGuid(),
                        OrderId = order.OrderId,
                        ProductId = item.ProductId,
                        Quantity = item.Quantity,
                        StoreId = null,
                        UnitPrice = item.UnitPrice
                    };

                    // Adds quantity times unit price per line, so 2 at 3.5 plus 1 at 4.0 gives
                    // 11.0.
                    order.TotalAmount += orderDetail.Quantity * orderDetail.UnitPrice;

                    order.OrderDetails.Add(orderDetail);

                    // Cart rows are only marked deleted here and leave the table when SaveChanges
                    // runs.
                    _db.Carts.Remove(item);
                }

                _db.Orders.Add(order);

                _db.SaveChanges();
            }
        }


        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
