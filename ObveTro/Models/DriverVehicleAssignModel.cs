/*
 * Bundles three lists, of DriverVehicle, Driver and Vehicle objects, into one object with no logic
 * of its own.
 */
using System.Collections.Generic;
using System.Web;

namespace ObveTro.Models
{
    public class DriverVehicleAssignModel
    {
        public List<DriverVehicle> DriverVehicles { get; set; }
        public List<Driver> Drivers { get; set; }
        public List<Vehicle> Vehicles { get; set; }
    }
}
