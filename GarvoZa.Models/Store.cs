/*
 * A warehouse: name, address, city and country with length and required checks, an optional
 * position, an active flag, and its stock rows and vehicles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace GarvoZa.Models
{
    public class Store
    {
        [Key]
        public Guid StoreId { get; set; }

        /// <summary>
        /// In these messages {1} becomes the maximum length, so a name over 70 characters shows 70,
        /// and {0} becomes the Display name, such as "Ciutat".
        /// </summary>
        [StringLength(70, ErrorMessage = "El nom del magatzem no pot més gran de {1} caràcters.")]
        [Display(Name = "Nom")]
        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        [StringLength(100, ErrorMessage = "L'adreça no pot més gran de {1} caràcters.")]
        [Display (Name = "Adreça")]
        public string Address { get; set; }

        [Display(Name = "Ciutat")]
        [Required(ErrorMessage = "Cal introduir la {0} del Magatzem")]
        [StringLength(30, ErrorMessage = "La longitud de la {0} no pot més gran de {1} caràcters.")]
        public string City { get; set; }

        [Display(Name = "País")]
        [Required(ErrorMessage = "Cal introduir el {0} del Magatzem")]
        [StringLength(30, ErrorMessage = "La longitud del {0} no pot més gran de {1} caràcters.")]
        public string Country { get; set; }

        /// <summary>
        /// Latitude and longitude are plain strings with no required or format check here, so they
        /// may be empty.
        /// </summary>
        [Display(Name = "Latitud") ]
        public string Latitude { get; set; }

        [Display(Name = "Longitud")]
        public string Longitude { get; set; }

        /// <summary>
        /// Kept apart from the stock and vehicle lists below.
        /// </summary>
        [Display(Name = "Magatzem Actiu")]
        public bool Active { get; set; }

        /// <summary>
        /// The Stock rows whose StoreId is this store's key, one for each product held.
        /// </summary>
        public virtual List<Models.Stock> Stocks { get; set; }
        public virtual List<Models.Vehicle> Vehicles { get; set; }
    }
}
