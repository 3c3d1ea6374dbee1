/*
 * Lists, reads, creates and deletes orders for the admin API. Only the single-order read and the
 * delete load OrderDetails together with the order.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdOrdersController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<Order> Get()
        {
            // Unlike Get(id), this returns orders without their details.
            return _db.Orders.ToList();
        }


        // GET api/<controller>/5
        public Order Get(Guid id)
        {
            Order order = _db.Orders.Include("OrderDetails")
                .Where(m => m.OrderId == id).FirstOrDefault();
            return order;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            var order = JsonConvert.DeserializeObject<Order>(value.ToString());
            // The server always assigns a new OrderId; Add marks the whole posted graph as new, so
            // any details inside the order are inserted with it.
            order.OrderId = Guid.NewGuid();
            _db.Orders.Add(order);
            _db.SaveChanges();
        }

        // DELETE api/<controller>/5
        public void Delete(Guid id)
        {
            // OrderDetails is loaded with the order, so the context also tracks the details when
            // the order is removed.
            Order order = _db.Orders.Include("OrderDetails")
                .Where(m => m.OrderId == id).FirstOrDefault();
            if (order == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            _db.Orders.Remove(order);
            _db.SaveChanges();
        }

        DbContextAPI _db = new DbContextAPI();

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }

    }
}
