/*
 * Serves one customer together with that customer's orders to the admin API. Only the per-id Get
 * reads data, and each controller instance owns a database context that is disposed along with it.
 */
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdCustomerDetailsController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<string> Get()
        {

            return new string[] { "value1", "value2" };
        }

        // GET api/<controller>/5
        public Customer Get(Guid id)
        {
            // Include loads the Orders navigation in the same query, so the orders are filled
            // before the context is disposed; FirstOrDefault returns null when no customer has
            // that id.
            Customer customer = _db.Customers
                .Include("Orders").Where(m => m.CustomerId == id).FirstOrDefault();
            return customer;

        }

        // POST api/<controller>
        public void Post([FromBody]string value)
        {
        }

        // PUT api/<controller>/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/<controller>/5
        public void Delete(int id)
        {
        }

        DbContextAPI _db = new DbContextAPI();

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }

    }
}
