/*
 * Returns transport routes for the admin API. Get and Post both look up stored routes whose Date
 * equals default(DateTime). When none are found, they ask a new Route object to build the list
 * through Inici, passing 0 from Get and 1 from Post.
 */
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Data.Entity;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdRoutesController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<TransportRoute> Get()
        {
            Route routeBuilder = new Route();
            // default(DateTime) is DateTime.MinValue, so only rows holding exactly that value
            // match the filter.
            DateTime dt = default(DateTime);
            // Include loads each route's TransportOrder in the same query.
            List<TransportRoute> trList = _db.TransportRoutes.Include("TransportOrder")
                .Where(m => m.Date==dt).ToList();
            if (trList == null || trList.Count == 0)
                trList = routeBuilder.Inici(0);
            return trList;
        }

        // GET api/<controller>/5
        public IEnumerable<TransportRoute> Get(int id)
        {
            return null;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            Route routeBuilder = new Route();
            DateTime dt = default(DateTime);
            List<TransportRoute> trList = _db.TransportRoutes.Include("TransportOrder")
                .Where(m => m.Date==dt).ToList();
            if (trList == null || trList.Count == 0)
                trList = routeBuilder.Inici(1);
        }

        // PUT api/<controller>/5
        public void Put(Guid id, [FromBody]string value)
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
