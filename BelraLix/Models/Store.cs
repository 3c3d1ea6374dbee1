/*
 * Entity for a warehouse with a required name, address, city and country, text coordinates, an
 * active flag, and links to its stock rows and vehicles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelraLix.Models
{
    public class Store
    {

        [Key]
        public Guid StoreId { get; set; }

        /// <summary>
        /// In the StringLength messages, {0} is the display name and {1} is the maximum length, so
        /// City reports 30.
        /// </summary>
        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        [StringLength(70,  ErrorMessage = "El nom del magatzem no pot més gran de {1} caràcters.")]
        [Display(Name = "Nom")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        [StringLength(100, ErrorMessage = "L'adreça no pot més gran de {1} caràcters.")]
        [Display(Name = "Adreça")]
        public string Address { get; set; }

        [Display(Name = "Ciutat")]
        [StringLength(30, ErrorMessage = "La longitud de la {0} no pot més gran de {1} caràcters.")]
        [Required(ErrorMessage = "Cal introduir la {0} del Magatzem")]
        public string City { get; set; }

        [Display(Name = "País")]
        [StringLength(30, ErrorMessage = "La longitud del {0} no pot més gran de {1} caràcters.")]
        [Required(ErrorMessage = "Cal introduir el {0} del Magatzem")]
        public string Country { get; set; }

        /// <summary>
        /// Latitude and Longitude are stored as strings with no format check, so any numeric use
        /// must parse them first.
        /// </summary>
        [Display(Name ="Latitud")]
        public string Latitude { get; set; }
        [Display(Name = "Longitud")]
        public string Longitude { get; set; }

        [Display(Name = "Magatzem Actiu")]
        public Boolean Active { get; set; }

        /// <summary>
        /// Stocks holds the Stock rows whose StoreId points here, and Vehicles holds the vehicles
        /// whose StoreId points here.
        /// </summary>
        public virtual List<Stock> Stocks { get; set; }
        public virtual List<Vehicle> Vehicles { get; set; }
    }
}
