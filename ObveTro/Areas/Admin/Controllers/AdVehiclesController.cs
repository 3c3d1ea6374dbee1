/*
 * Admin Web API endpoints for vehicles that read, insert and overwrite rows through a database
 * context held by this controller instance and released in Dispose.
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
    public class AdVehiclesController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<Vehicle> Get()
        {
            return _db.Vehicles.ToList();
        }
        public Vehicle Get(Guid id)
        {
            var vehicle = _db.Vehicles.Find(id);
            return vehicle;
        }

        public void Post([FromBody]dynamic value)
        {
            var vehicle = JsonConvert.DeserializeObject<Vehicle>(value.ToString());
            // A fresh Guid is always set here, whatever id the body carried.
            vehicle.VehicleId = Guid.NewGuid();
            _db.Vehicles.Add(vehicle);
            _db.SaveChanges();
        }

        public void Put(Guid id, [FromBody]dynamic value)
        {
            var vehicle = JsonConvert.DeserializeObject<Vehicle>(value.ToString());
            // Put needs an existing row; an unknown id ends the request with 404 before anything
            // is saved.
            var vehicleDb = _db.Vehicles.Find(id);
            if (vehicleDb == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // Every scalar value is copied from the parsed body, so fields missing from the JSON
            // reset to their defaults.
            _db.Entry(vehicleDb).CurrentValues.SetValues(vehicle);
            _db.SaveChanges();


        }
        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
