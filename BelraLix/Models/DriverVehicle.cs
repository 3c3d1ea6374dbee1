using System;
using System.Collections.Generic;

namespace BelraLix.Models
{
    /// <summary>
    /// One driver paired with one vehicle for one day.
    /// </summary>
    public class DriverVehicle
    {
        public Guid DriverVehicleId { get; set; }
        public Guid DriverId { get; set; }
        public Driver Driver { get; set; }
        public Guid VehicleId { get; set; }
        public Vehicle Vehicle { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// The create page's lists: the active vehicles and the employees who may drive them.
    /// </summary>
    public class DriverVehicleModel
    {
        public List<Vehicle> Vehicles { get; set; }
        public List<Employee> Employees { get; set; }
    }

    /// <summary>
    /// The answer of the pairing: today's pairs, and the drivers and vehicles left unpaired.
    /// </summary>
    public class DriverVehicleAssignModel
    {
        public List<DriverVehicle> DriverVehicles { get; set; }
        public List<Driver> Drivers { get; set; }
        public List<Vehicle> Vehicles { get; set; }
    }
}
