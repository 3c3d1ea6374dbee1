/*
 * Entity for a vehicle type, with a required name, an active flag and the vehicles and drivers
 * linked to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace GarvoZa.Models
{
    public class VehicleCategory
    {
        [Key]
        public Guid VehicleCategoryId { get; set; }

        [Required]
        [Display(Name = "Nom del tipus")]
        public string Name { get; set; }

        [Display(Name = "Tipus Actiu")]
        public bool Active { get; set; }

        /// <summary>
        /// Inverse side of Vehicle.VehicleCategory.
        /// </summary>
        public virtual ICollection<Vehicle> Vehicles { get; set; }

        public virtual ICollection<Driver> Drivers { get; set; }
    }
}
