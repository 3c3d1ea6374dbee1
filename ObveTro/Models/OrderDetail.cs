/*
 * Plain entity for one order line that links an order and a product by Guid keys, with quantity,
 * unit price and an optional store id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace ObveTro.Models
{
    public class OrderDetail
    {
        [Key]
        public System.Guid OrderDetailId { get; set; }
        public System.Guid OrderId { get; set; }
        public Order Order { get; set; }
        public System.Guid ProductId { get; set; }
        public virtual Product Product { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// Shown as currency, and the format also applies in edit views.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:C}", ApplyFormatInEditMode = true)]
        public double UnitPrice { get; set; }
        public System.Guid? StoreId { get; set; }
    }
}
