/*
 * Manages employees and their driver records for the admin API. Reads load each employee with the
 * driver and the driver's vehicle categories. Post and Put both save the employee row through the
 * controller's context first, and then pass the posted object on to Employee.updateDriver and
 * Employee.UpdateVehicleCategories.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdEmployeesController : ApiController
    {
        // GET api/<controller>
        public IEnumerable<Employee> Get()
        {
            var emp=_db.Employees.Include("Driver").Include("Driver.VehicleCategories")
                .ToList();
            return emp;
        }

        // GET api/<controller>/5
        public Employee Get(Guid id)
        {
            Employee emp = _db.Employees.Include("Driver").Include("Driver.VehicleCategories")
                .Where(m => m.EmployeeId == id).FirstOrDefault();
            return emp;
        }

        // POST api/<controller>
        public void Post([FromBody]object value)
        {
            Employee emp = JsonConvert.DeserializeObject<Employee>(value.ToString());
            emp.EmployeeId = Guid.NewGuid();
            // The driver shares the employee's key, so it gets the same new Guid; the body must
            // contain a Driver, or this line throws a NullReferenceException.
            emp.Driver.DriverId = emp.EmployeeId;
            // The categories are copied aside and removed from the driver before Add, so adding
            // the employee does not insert the posted categories as new rows; they are put back
            // after the save so the two helper calls can see them.
            List<VehicleCategory> vcList = (emp.Driver.VehicleCategories ?? new List<VehicleCategory>()).ToList();
            foreach (VehicleCategory vc in vcList)
            {
                emp.Driver.VehicleCategories.Remove(vc);
            }
            _db.Employees.Add(emp);
            _db.SaveChanges();
            foreach (VehicleCategory vc in vcList)
            {
                if(emp.Driver.VehicleCategories == null)
                    emp.Driver.VehicleCategories = new List<VehicleCategory>();
                emp.Driver.VehicleCategories.Add(vc);
            }
            // Both helpers receive the posted object, not a tracked entity, and run after
            // SaveChanges, so the employee row already exists by then.
            Employee.updateDriver(emp);
            Employee.UpdateVehicleCategories(emp);
        }

        // PUT api/<controller>/5
        public void Put(Guid id, [FromBody]object value)
        {
            Employee emp = JsonConvert.DeserializeObject<Employee>(value.ToString());
            Employee empOriginal = _db.Employees.Find(id);
            if (empOriginal == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            // SetValues copies only the employee's scalar columns; the posted driver and
            // categories are handled by the two calls below.
            _db.Entry(empOriginal).CurrentValues.SetValues(emp);
            _db.SaveChanges();
            Employee.updateDriver(emp);
            Employee.UpdateVehicleCategories(emp);
        }

        DbContextAPI _db = new DbContextAPI();

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }

    }
}
