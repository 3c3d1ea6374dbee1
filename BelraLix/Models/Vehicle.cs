/*
 * Entity for a delivery vehicle, holding length-limited text fields, refrigeration and active
 * flags, capacity limits, and required links to its category and home store.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    public class Vehicle
    {
        /// <summary>
        /// By Entity Framework naming convention, VehicleId is the primary key.
        /// </summary>
        public Guid VehicleId { get; set; }

        [Display(Name = "Marca")]
        [StringLength(50, ErrorMessage = "La marca no pot tenir més de 50 caracters")]
        public String Brand { get; set; }

        [StringLength(50, ErrorMessage = "El model no pot tenir més de 50 caracters")]
        public String Model { get; set; }

        [Display(Name = "Matrícula")]
        [StringLength(20, ErrorMessage = "La matrícula no pot tenir més de 50 caracters")]
        public String Plate { get; set; }

        [Display(Name = "Vehicle Refrigerat")]
        public Boolean Refrigerated { get; set; }
        [Display(Name = "Actiu")]
        public Boolean Active { get; set; }
        /// <summary>
        /// The maximum width, height, depth and weight are plain integers with no range validation,
        /// so zero or negative values are accepted.
        /// </summary>
        [Display(Name = "Amplada Màxima")]
        public int MaxWidth { get; set; }
        [Display(Name = "Alçada Màxima")]
        public int MaxHeight { get; set; }
        [Display(Name = "Profunditat Màxima")]
        public int MaxDepth { get; set; }
        [Display(Name = "Pes Màxim")]
        public int MaxWeight { get; set; }

        /// <summary>
        /// VehicleCategoryId and StoreId are non-nullable Guids, so every vehicle must reference a
        /// category and a store.
        /// </summary>
        [Display(Name = "Tipus de Vehicle")]
        public Guid VehicleCategoryId { get; set; }

        [ForeignKey("VehicleCategoryId")]
        public virtual VehicleCategory VehicleCategory { get; set; }

        [Display(Name = "Magatzem")]
        public Guid StoreId { get; set; }

        [ForeignKey("StoreId")]
        public virtual Store Store { get; set; }

        /// <summary>
        /// Assigned is not mapped to the database, so it exists only in memory and is false on
        /// every freshly loaded vehicle.
        /// </summary>
        [NotMapped]
        public Boolean Assigned { get; set; }

    }
}
