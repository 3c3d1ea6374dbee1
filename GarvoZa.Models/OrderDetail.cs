/*
 * One line of an order, linking a quantity of a product at a unit price back to its order through
 * OrderId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace GarvoZa.Models
{
    public class OrderDetail
    {
        [Key]
        public Guid OrderDetailId { get; set; }
        public Guid OrderId { get; set; }
        public Order Order { get; set; }

        public Guid ProductId { get; set; }
        public virtual Product Product { get; set; }

        public int Quantity { get; set; }
        [DisplayFormat(DataFormatString = "{0:C}", ApplyFormatInEditMode = true)]
        public Double UnitPrice { get; set; }

        /// <summary>
        /// Nullable, so a line need not name a store.
        /// </summary>
        public Guid? StoreId { get; set; }
    }
}
