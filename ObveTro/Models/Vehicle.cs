/*
 * Entity for a vehicle kept at a store and belonging to a vehicle category, with its maximum
 * dimensions and weight. Catalan display names and validation messages serve the edit forms.
 */
namespace ObveTro.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Vehicle
    {

        /// <summary>
        /// Acts as the key through the Entity Framework convention that a property named after the
        /// class plus Id is the key.
        /// </summary>
        public Guid VehicleId { get; set; }

        [Display(Name = "Marca")]
        [StringLength(50, ErrorMessage = "La marca no pot tenir més de 50 caracters")]
        public string Brand { get; set; }

        [StringLength(50, ErrorMessage = "El model no pot tenir més de 50 caracters")]
        public string Model { get; set; }

        [StringLength(20, ErrorMessage = "La matrícula no pot tenir més de 50 caracters")]
        [Display(Name = "Matrícula")]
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
        /// Virtual navigation tied to VehicleCategoryId, so the category can load on first access
        /// when lazy loading is on.
        /// </summary>
        [ForeignKey("VehicleCategoryId")]
        public virtual VehicleCategory VehicleCategory { get; set; }

        [Display(Name = "Magatzem")]
        public Guid StoreId { get; set; }

        [ForeignKey("StoreId")]
        public virtual Store Store { get; set; }

        /// <summary>
        /// Assigned and AssignedError are not stored, so both reset to false whenever a vehicle is
        /// loaded from the database.
        /// </summary>
        [NotMapped]
        public bool Assigned { get; set; }

        [NotMapped]
        public bool AssignedError { get; set; }
    }
}
