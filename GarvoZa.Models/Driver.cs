using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GarvoZa.Models
{
    /// <summary>
    /// A driver's licence data; the id is the employee's.
    /// </summary>
    public class Driver
    {
        [Key]
        public Guid DriverId { get; set; }

        public string LicenseId { get; set; }

        [Display(Name = "Conductor Actiu")]
        public bool Active { get; set; }

        public Guid? PreferedVehicleId { get; set; }

        public ICollection<VehicleCategory> VehicleCategories { get; set; }
    }
}
