/*
 * Tracks how many items of each product a store holds. The reads list stock with its product, or
 * one store's stock with the store. Post records a delivery: it either creates the row for that
 * store and product or adds the posted count to the existing row.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdStocksController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<Stock> Get()
        {
            var list = _db.Stocks.Include("Product").ToList();
            return list;
        }

        // GET api/<controller>/5
        public IEnumerable<Stock> Get(Guid id)
        {
            // Here id is a store id, not a stock id, so the result is every stock row of that
            // store, or an empty list when it has none.
            IEnumerable<Stock> stock= _db.Stocks.Include("Store").Where(m => m.StoreId == id).ToList();
            return stock;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            Stock stock;
            var s = JsonConvert.DeserializeObject<Stock>(value.ToString());
            // StoreId and ProductId together pick the row, so there is one stock row for each
            // store and product pair.
            stock= _db.Stocks.Where(m => m.StoreId == s.StoreId && m.ProductId == s.ProductId).FirstOrDefault();
            if (stock == null)
            {
                // The posted row is inserted as sent; no key is assigned here.
                _db.Stocks.Add(s);
            }
            else
            {
                // Example: a row holding 10 items plus a post of 5 leaves 15; a negative Items
                // value in the body lowers the count.
                stock.Items += s.Items;
                // Marking the entity Modified makes SaveChanges write all of its columns, not only
                // Items.
                _db.Entry(stock).State = EntityState.Modified;
            }
            _db.SaveChanges();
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
