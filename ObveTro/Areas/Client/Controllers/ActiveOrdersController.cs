/*
 * Returns a customer's undelivered orders through a database context held per controller instance
 * and released in Dispose.
 */
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace ObveTro.Areas.Client.Controllers
{
    public class ActiveOrdersController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<Models.Order> Get(Guid id)
        {
            // An order counts as active while Delivery is null. Results come back oldest Date
            // first, and an unknown customer id yields an empty list.
            var orders = _db.Orders.Where(m => m.CustomerId == id && m.Delivery == null).OrderBy(m => m.Date).ToList();
            return orders;
        }


        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
    public class OrdersAPI
    {
        public Guid CustomerId { get; set; }
        public DateTime Date { get; set; }
        public Guid OrderId { get; set; }
        public DateTime? EstimatedDelivery { get; set; }
        public DateTime? Delivery { get; set; }
        public double TotalAmount { get; set; }
    }
}
