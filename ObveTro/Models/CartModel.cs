/*
 * Plain data holder for one cart line: product id, name, unit price, two quantity fields and a
 * boolean flag, with no logic.
 */
using System;
using System.Web;

namespace ObveTro.Models
{
    public class CartModel
    {
        public System.Guid ProductId { get; set; }
        public string Name { get; set; }
        public double UnitPrice { get; set; }
        public int QuantityMax { get; set; }
        public int Quantity { get; set; }
        public bool Modify { get; set; }
    }
}
