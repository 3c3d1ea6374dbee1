using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObveTro.Models
{
    /// <summary>
    /// One line of a customer's shopping cart: a product, its quantity and the unit price taken
    /// from the product when the line was added.
    /// </summary>
    public class Cart
    {
        [Key]
        public Guid CartId { get; set; }
        public Guid CustomerId { get; set; }
        public Guid ProductId { get; set; }
        public virtual Product Product { get; set; }
        public int Quantity { get; set; }
        public double UnitPrice { get; set; }

        /// <summary>
        /// The product's name, filled in after loading; not stored.
        /// </summary>
        [NotMapped]
        public string Name { get; set; }
    }
}
