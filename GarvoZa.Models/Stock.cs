/*
 * Records how many units of one product a store holds. StoreId and ProductId together form the
 * key, so there is at most one row per store and product pair.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace GarvoZa.Models
{
    public class Stock
    {
        /// <summary>
        /// Column Order sets the key order, StoreId first and ProductId second.
        /// </summary>
        [Key, Column(Order = 0)]
        public Guid StoreId { get; set; }

        [Key, Column(Order = 1)]
        public Guid ProductId { get; set; }

        [Display(Name = "Quantitat")]
        public int Items { get; set; }

        [Display(Name = "Magatzem")]
        [ForeignKey("StoreId")]
        public virtual Store store { get; set; }

        [Display(Name = "Producte")]
        [ForeignKey("ProductId")]
        public virtual Product product { get; set; }
    }
}
