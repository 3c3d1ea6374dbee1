/*
 * Lists, reads, creates and updates stores for the admin API. JSON bodies become Store entities
 * through Json.NET, and changes are saved through a context owned by the controller and disposed
 * with it.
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
    public class AdStoresController : ApiController
    {

        public IEnumerable<Store> Get()
        {
            var list = _db.Stores.ToList();
            return list;
        }

        // GET api/<controller>/5
        public Store Get(Guid id)
        {
            // Returns null when no store has that id.
            var store = _db.Stores.Where(m => m.StoreId == id).FirstOrDefault();
            return store;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            var store = JsonConvert.DeserializeObject<Store>(value.ToString());
            // The server always assigns a new StoreId, replacing any id in the body.
            store.StoreId = Guid.NewGuid();
            _db.Stores.Add(store);
            _db.SaveChanges();
        }

        // PUT api/<controller>/5
        public void Put(Guid id, [FromBody]object value)
        {
            var store = JsonConvert.DeserializeObject<Store>(value.ToString());
            var storeOrig =_db.Stores.Find(id);
            if (storeOrig == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // Only scalar values are copied onto the tracked store; the key cannot change on a
            // tracked entity, so the body's StoreId has to equal id.
            _db.Entry(storeOrig).CurrentValues.SetValues(store);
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
