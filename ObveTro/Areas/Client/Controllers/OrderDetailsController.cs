/*
 * Serves a Web API GET that returns the line items of one order as flat records, read through a
 * database context that lives and dies with the controller.
 */
namespace ObveTro.Areas.Client.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web.Http;
    using ObveTro.Models;
    using System.Data.Entity;

    public class OrderDetailsController : ApiController
    {
        /// <summary>
        /// Created with each controller instance and released in Dispose below.
        /// </summary>
        private DbContextAPI _db = new DbContextAPI();

        /// <summary>
        /// When no order detail matches the given order id, the result is an empty list rather than
        /// an error.
        /// </summary>
        public IEnumerable<OrderDetailAPI> Get(Guid id)
        {
            // ToList runs the query before returning, so the result does not depend on the context
            // staying open.
            List<OrderDetailAPI> orderDetail = (from m in _db.OrderDetails.Include(x => x.Product)
                                                where m.OrderId == id
                                                    select new OrderDetailAPI
                                                {
                                                    OrderDetailId = m.OrderDetailId,
                                                    OrderId = m.OrderId,
                                                    ProductId = m.ProductId,
                                                    ProductName = m.Product.Name,
                                                    Quantity = m.Quantity,
                                                    UnitPrice = m.UnitPrice
                                                }).ToList();
            return orderDetail;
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
