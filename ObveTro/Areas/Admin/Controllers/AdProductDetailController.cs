/*
 * Returns one product with its stock rows and the store of each row, so the admin API can show
 * where a product is held. Only the per-id Get reads data.
 */
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Data.Entity;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdProductDetailController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<string> Get()
        {

            return new string[] { "value1", "value2" };
        }

        // GET api/<controller>/5
        public Product Get(Guid id)
        {
            // Include("Stocks.Store") loads both levels in one query; Include("Stocks") on its own
            // would not eagerly load each stock's Store. FirstOrDefault yields null for an unknown
            // id.
            Product product = _db.Products
                .Include("Stocks").Include("Stocks.Store")
                .Where(m => m.ProductId == id).FirstOrDefault();
            return product;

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
