/*
 * Entity for the quantity of one product in one store, keyed on the pair (StoreId, ProductId), so
 * each pair has one row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    public class Stock
    {
        [Key]
        [Column(Order = 0)]
        public Guid StoreId { get; set; }

        [ForeignKey("StoreId")]
        [Display(Name = "Magatzem")]
        public virtual Store store { get; set; }

        [Column(Order = 1)]
        [Key]
        public Guid ProductId { get; set; }

        [Display(Name = "Producte")]
        [ForeignKey("ProductId")]
        public virtual Product product { get; set; }

        /// <summary>
        /// Number of units of the product held in the store.
        /// </summary>
        [Display(Name = "Quantitat")]
        public int Items { get; set; }
    }
}
