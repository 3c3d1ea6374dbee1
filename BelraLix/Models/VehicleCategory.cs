/*
 * Entity naming a vehicle type, with an active flag and the collections of vehicles and drivers
 * that belong to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    public class VehicleCategory
    {
        [Key]
        public Guid VehicleCategoryId { get; set; }

        [Display(Name = "Nom del tipus")]
        [Required]
        public String Name { get; set; }

        [Display(Name = "Tipus Actiu")]
        public Boolean Active { get; set; }

        /// <summary>
        /// Vehicles is filled from the vehicles whose VehicleCategoryId matches this category.
        /// </summary>
        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<Driver> Drivers { get; set; }
    }
}
