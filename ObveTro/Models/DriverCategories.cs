/*
 * Composite key where Column Order puts the driver licence first and the vehicle category second.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObveTro.Models {
    public class DriverCategories {
        [Column(Order = 0), Key]
        public Guid DriverLicenseId { get; set; }

        [Column(Order = 1), Key]
        public Guid VehicleCategory { get; set; }
    }
}
