/*
 * Entity for a kind of vehicle, with a required name, an active flag, and the vehicles and drivers
 * that belong to it.
 */
namespace ObveTro.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class VehicleCategory
    {
        [Key]
        public Guid VehicleCategoryId { get; set; }
        
        [Required]
        [Display(Name = "Nom del tipus")]
        public string Name { get; set; }

        [Display(Name = "Tipus Actiu")]
        public bool Active { get; set; }

        public virtual ICollection<Vehicle> Vehicles { get; set; }
        public virtual ICollection<Driver> Drivers { get; set; }
    }
}
