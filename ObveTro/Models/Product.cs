/*
 * Entity for a catalogue product with a name, dimensions in centimetres, weight in grams, unit
 * price, refrigerated and active flags, and its stock records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace ObveTro.Models
{
    public class Product
    {
        [Key]
        public System.Guid ProductId { get; set; }
        /// <summary>
        /// The name must be present and at most 100 characters long.
        /// </summary>
        [Required]
        [StringLength(100)]
        [Display(Name = "Nom del Producte")]
        public string Name { get; set; }
        [Required]
        [Display(Name = "Amplària (cm.) ")]
        public int Width { get; set; }
        [Required]
        [Display(Name = "Alçada (cm.)")]
        public int Height { get; set; }
        [Required]
        [Display(Name = "Profunditat (cm.)")]
        public int Depth { get; set; }
        [Required]
        [Display(Name = "Pes (Gr.)")]
        public int Weight { get; set; }
        /// <summary>
        /// Shown as currency with two decimals, and the format is not applied in edit mode, unlike
        /// OrderDetail's price.
        /// </summary>
        [Display(Name = "Preu Unitari")]
        [Required]
        [DisplayFormat(DataFormatString = "{0:C2}")]
        public double UnitPrice { get; set; }
        [Display(Name = "Producte Refrigerat")]
        public bool Refrigerated { get; set; }
        [Display(Name = "Producte Actiu")]
        public bool Active { get; set; }
        public virtual ICollection<Stock> Stocks { get; set; }
    }
}
