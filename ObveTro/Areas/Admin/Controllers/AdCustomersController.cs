/*
 * Lists, reads, creates and updates customers through the admin API. Request bodies arrive as
 * untyped JSON objects, are turned into Customer entities with Json.NET, and are saved through the
 * controller's own context.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdCustomersController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<Customer> Get()
        {
            return _db.Customers.ToList();
        }

        // GET api/<controller>/5
        public Customer Get(Guid id)
        {
            // Find looks up the primary key and returns null, not an error, when no customer
            // matches.
            Customer customer= _db.Customers.Find(id);
            return customer;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            // value.ToString() gives back the JSON text of the body; any CustomerId the client
            // sent is always replaced by a new Guid on the next line.
            var customer = JsonConvert.DeserializeObject<Customer>(value.ToString());
            customer.CustomerId = Guid.NewGuid();
            _db.Customers.Add(customer);
            _db.SaveChanges();
        }

        // PUT api/<controller>/5
        public void Put(Guid id, [FromBody]object value)
        {
            Customer customer = JsonConvert.DeserializeObject<Customer>(value.ToString());
            Customer customerOriginal = _db.Customers.Find(id);
            if (customerOriginal == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // SetValues copies only scalar properties onto the tracked customer, so its navigation
            // collections stay as they were; key properties cannot change on a tracked entity, so
            // the body's CustomerId has to match id.
            _db.Entry(customerOriginal).CurrentValues.SetValues(customer);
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
