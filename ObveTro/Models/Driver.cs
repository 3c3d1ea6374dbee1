/*
 * Driver entity sharing its Employee's key and listing the vehicle categories it may drive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObveTro.Models {
    public class Driver {     
        
        [Key]
        public Guid DriverId { get; set; }

        public string LicenseId { get; set; }

        [Display(Name = "Conductor Actiu")]      
        public bool Active { get; set; }
        
        public Guid? PreferedVehicleId { get; set; }

        [ForeignKey("DriverId")]
        public virtual Employee Employee { get; set; }

        public ICollection<VehicleCategory> VehicleCategories { get; set; }

        /// <summary>
        /// Not stored, so it is false on every load; the pairing routine sets it when a vehicle is
        /// assigned.
        /// </summary>
        [NotMapped]
        public bool Assigned { get; set; }
    }
}
