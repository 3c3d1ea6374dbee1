/*
 * Describes a warehouse with its address, text coordinates and active flag. Route loads only
 * active stores and measures each one's distance to every customer. A vehicle's store is the
 * starting point of that vehicle's daily route.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace ObveTro.Models
{
    public class Store
    {
        [Key]
        public Guid StoreId { get; set; }
        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        [StringLength(70, ErrorMessage = "El nom del magatzem no pot més gran de {1} caràcters.")]
        [Display(Name = "Nom")]
        public string Name { get; set; }
        [Required(ErrorMessage = "Cal introduir l'adreça del Magatzem")]
        [StringLength(100, ErrorMessage = "L'adreça no pot més gran de {1} caràcters.")]
        [Display(Name = "Adreça")]
        public string Address { get; set; }
        [Required(ErrorMessage = "Cal introduir la {0} del Magatzem")]
        [StringLength(30, ErrorMessage = "La longitud de la {0} no pot més gran de {1} caràcters.")]
        [Display(Name = "Ciutat")]
        public string City { get; set; }
        [Required(ErrorMessage = "Cal introduir el {0} del Magatzem")]
        [Display(Name = "País")]
        [StringLength(30, ErrorMessage = "La longitud del {0} no pot més gran de {1} caràcters.")]
        public string Country { get; set; }
        /// <summary>
        /// Coordinates are kept as text and parsed by Aux.ConverStringPositionToDouble before
        /// distance calculations.
        /// </summary>
        [Display(Name = "Latitud")]
        public string Latitude { get; set; }
        /// <summary>
        /// Like Latitude, it is parsed with a dot or comma as the decimal separator. A value that
        /// fails to parse stops the whole route calculation after the error is recorded.
        /// </summary>
        [Display(Name = "Longitud")]
        public string Longitude { get; set; }
        /// <summary>
        /// Route never loads inactive stores into an order's StoreRoutes, so they never supply
        /// products.
        /// </summary>
        [Display(Name = "Magatzem Actiu")]
        public bool Active { get; set; }
        //Externals
        public virtual List<Stock> Stocks { get; set; }
        /// <summary>
        /// Route reads a vehicle's Store to set the starting coordinates and Store of that
        /// vehicle's route.
        /// </summary>
        public virtual List<Vehicle> Vehicles { get; set; }


    }
}
