/*
 * Records how many units of one product a store holds. Route treats a missing row as zero units
 * when it checks whether a store can supply an order.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObveTro.Models
{
    public class Stock
    {
        /// <summary>
        /// With the two key columns together, each store and product pair has at most one row.
        /// </summary>
        [Key, Column(Order = 0)]
        public Guid StoreId { get; set; }
        [Key, Column(Order = 1)]
        public Guid ProductId { get; set; }
        [Display(Name = "Quantitat")]
        public int Items { get; set; }
        [ForeignKey("StoreId")]
        [Display(Name = "Magatzem")]
        public virtual Store store { get; set; }
        [Display(Name = "Producte")]
        [ForeignKey("ProductId")]
        public virtual Product product { get; set; }
    }
}
