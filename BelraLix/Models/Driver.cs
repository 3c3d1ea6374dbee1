using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelraLix.Models
{
    /// <summary>
    /// A driver's licence data; DriverId is the employee's id.
    /// </summary>
    public class Driver
    {
        [Key]
        public Guid DriverId { get; set; }

        [Display(Name = "Permís de conduir")]
        public string LicenseId { get; set; }

        [Display(Name = "Conductor Actiu")]
        public bool Active { get; set; }

        public Guid? PreferedVehicleId { get; set; }

        public virtual Employee Employee { get; set; }

        public ICollection<VehicleCategory> VehicleCategories { get; set; }

        public bool Assigned { get; set; }
    }
}
