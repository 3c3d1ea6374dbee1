/*
 * A catalogue product with size, weight, unit price and refrigeration and active flags, each
 * carrying a Catalan label and validation rules for forms.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace GarvoZa.Models
{
    public class Product
    {
        [Key]
        public Guid ProductId { get; set; }
        [Required]
        [StringLength(100)]
        [Display(Name = "Nom del Producte")]
        public string Name { get; set; }

        [Display(Name = "Amplària (cm.) ")]
        [Required]
        public int Width { get; set; }
        [Display(Name = "Alçada (cm.)")]
        [Required]
        public int Height { get; set; }

        [Required]
        [Display(Name = "Profunditat (cm.)")]
        public int Depth { get; set; }

        [Display(Name = "Pes (Gr.)")]
        [Required]
        public int Weight { get; set; }
        [Required]
        [Display(Name = "Preu Unitari")]
        [DisplayFormat(DataFormatString = "{0:C2}")]
        public Double UnitPrice { get; set; }

        [Display(Name = "Producte Refrigerat")]
        public bool Refrigerated { get; set; }
        [Display(Name = "Producte Actiu") ]
        public bool Active { get; set; }
    }

}
