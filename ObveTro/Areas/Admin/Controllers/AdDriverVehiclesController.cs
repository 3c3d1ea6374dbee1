/*
 * Gives the admin API the driver-to-vehicle assignments. Get returns every assignment, newest
 * first. Post returns today's assignments, or a set built by
 * DriverVehicle.GenerateDriverVehicleList when none exist for today yet.
 */
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdDriverVehiclesController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<DriverVehicle> Get()
        {
            return _db.DriverVehicles.Include("Driver").Include("Vehicle")
                .OrderByDescending(m => m.Date).ToList();
        }

        // POST api/<controller>
        public DriverVehicleAssignModel Post([FromBody]object value)
        {
            DriverVehicleAssignModel dvAM;
            // DateTime.Now.Date is today at midnight, so the filter only matches rows whose Date
            // was stored with no time part.
            DateTime dt = DateTime.Now.Date;
            List<DriverVehicle> dvl = _db.DriverVehicles.Include("Driver.Employee").Include("Vehicle")
                .Where(m => m.Date == dt).OrderByDescending(m => m.Date).ToList();
            // ToList never yields null, so in practice only an empty result reaches the generator.
            if (dvl == null || dvl.Count == 0)
            {
                // The generator receives this request's context, so it works on the same unit of
                // work as the query above.
                dvAM = DriverVehicle.GenerateDriverVehicleList(_db);
                
            }
            else
            {
                dvAM = new DriverVehicleAssignModel();
                dvAM.DriverVehicles = dvl;
            }
            return dvAM;
        }

        DbContextAPI _db = new DbContextAPI();

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }

    }
}
