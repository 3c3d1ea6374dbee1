/*
 * Holds one order line, with its order, product, quantity and unit price, as plain settable data.
 */
namespace ObveTro.Areas.Client.Controllers
{
    using System;

    public class OrderDetailAPI
    {
        public Guid OrderDetailId { get; set; }

        public Guid OrderId { get; set; }

        public Guid ProductId { get; set; }

        public string ProductName { get; set; }

        public int Quantity { get; set; }

        public double UnitPrice { get; set; }
    }
}
