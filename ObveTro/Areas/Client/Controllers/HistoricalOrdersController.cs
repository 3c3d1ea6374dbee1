/*
 * Returns a customer's delivered orders, oldest first, as OrdersAPI records. Each instance owns
 * its database context until Dispose.
 */
namespace ObveTro.Areas.Client.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using ObveTro.Models;

    public class HistoricalOrdersController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<OrdersAPI> Get(Guid id)
        {
            // Orders whose Delivery is null are left out; an unknown customer id yields an empty
            // list, not an error.
            List<OrdersAPI> order = (from m in _db.Orders where m.CustomerId == id && m.Delivery != null select new OrdersAPI
            {
                CustomerId = m.CustomerId,
                Date = m.Date,
                OrderId = m.OrderId,
                EstimatedDelivery = m.EstimatedDelivery,
                Delivery = m.Delivery,
                TotalAmount = m.TotalAmount
            }).OrderBy(m => m.Date).ToList();
            return order;
        }

        protected override void Dispose(bool disposing)
        {
            // dispose db context
            _db.Dispose();
            // dispose of base resources
            base.Dispose(disposing);
        }
    }
}
