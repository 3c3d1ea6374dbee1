/*
 * Admin Web API endpoints that list, fetch, create and overwrite vehicle categories through one
 * database context owned by the controller instance. Dispose releases that context when the
 * controller is done.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdVehicleCategoriesController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<VehicleCategory> Get()
        {
            return _db.VehicleCategories.ToList();
        }
        public VehicleCategory Get(Guid id)
        {
            var category = _db.VehicleCategories.Find(id);
            return category;
        }

        public void Post([FromBody]dynamic value)
        {
            var category = JsonConvert.DeserializeObject<VehicleCategory>(value.ToString());
            // The server always assigns the key, so any id sent in the body is replaced.
            category.VehicleCategoryId = Guid.NewGuid();
            _db.VehicleCategories.Add(category);
            _db.SaveChanges();
        }

        public void Put(Guid id, [FromBody]dynamic value)
        {
            var category = JsonConvert.DeserializeObject<VehicleCategory>(value.ToString());
            var categoryDb = _db.VehicleCategories.Find(id);
            if (categoryDb == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // SetValues copies every scalar property, so a property left out of the JSON takes its
            // default value and overwrites the stored one.
            _db.Entry(categoryDb).CurrentValues.SetValues(category);
            _db.SaveChanges();

            
        }
        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
