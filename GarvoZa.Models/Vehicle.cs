/*
 * Entity for a vehicle: its identity, size and weight limits, refrigeration and active flags, and
 * links to a vehicle category and a store through Guid foreign keys.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace GarvoZa.Models
{
    public class Vehicle
    {
        /// <summary>
        /// Entity Framework treats this as the primary key by convention, because it is named after
        /// the class plus Id.
        /// </summary>
        public Guid VehicleId { get; set; }

        [Display(Name = "Marca")]
        [StringLength(50, ErrorMessage = "La marca no pot tenir més de 50 caracters")]
        public string Brand { get; set; }

        [StringLength(50, ErrorMessage = "El model no pot tenir més de 50 caracters")]
        public string Model { get; set; }

        [Display(Name = "Matrícula")]
        [StringLength(20, ErrorMessage = "La matrícula no pot tenir més de 50 caracters")]
        public string Plate { get; set; }

        [Display(Name = "Vehicle Refrigerat")]
        public bool Refrigerated { get; set; }

        [Display(Name = "Actiu")]
        public bool Active { get; set; }

        [Display(Name = "Amplada Màxima")]
        public int MaxWidth { get; set; }

        [Display(Name = "Alçada Màxima")]
        public int MaxHeight { get; set; }

        [Display(Name = "Profunditat Màxima")]
        public int MaxDepth { get; set; }

        [Display(Name = "Pes Màxim")]
        public int MaxWeight { get; set; }

        [Display(Name = "Tipus de Vehicle")]
        public Guid VehicleCategoryId { get; set; }

        /// <summary>
        /// ForeignKey ties this navigation to VehicleCategoryId, and virtual lets Entity Framework
        /// lazy-load it.
        /// </summary>
        [ForeignKey("VehicleCategoryId")]
        public virtual VehicleCategory VehicleCategory { get; set; }

        [Display(Name = "Magatzem")]
        public Guid StoreId { get; set; }

        [ForeignKey("StoreId")]
        public virtual Store Store { get; set; }

        /// <summary>
        /// NotMapped keeps this flag out of the database, so it is false on every loaded entity
        /// until code sets it in memory.
        /// </summary>
        [NotMapped]
        public bool Assigned { get; set; }
    }
}
