/*
 * Lists, reads, creates and updates products for the admin API. JSON bodies are turned into
 * Product entities with Json.NET and saved through the context this controller owns and disposes.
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
    public class AdProductsController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<Product> Get()
        {
            return _db.Products.ToList();
        }


        // GET api/<controller>/5
        public Product Get(Guid id)
        {
            // Find searches by primary key and returns null when no product has that id.
            Product product = _db.Products.Find(id);
            return product;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            // The body's JSON text is deserialized, and any ProductId it carried is always
            // replaced by a new Guid.
            var product = JsonConvert.DeserializeObject<Product>(value.ToString());
            product.ProductId = Guid.NewGuid();
            _db.Products.Add(product);
            _db.SaveChanges();
        }

        // PUT api/<controller>/5
        public void Put(Guid id, [FromBody]object value)
        {
            Product product = JsonConvert.DeserializeObject<Product>(value.ToString());
            Product productOriginal = _db.Products.Find(id);
            if (productOriginal == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // SetValues copies the posted scalar values onto the tracked product; the key cannot
            // change on a tracked entity, so the body's ProductId has to equal id.
            _db.Entry(productOriginal).CurrentValues.SetValues(product);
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
