/*
 * Defines the data shapes of an order and its lines, with keys, display labels and currency
 * formatting for views. An order holds its lines in OrderDetails, and each line points back
 * through OrderId and Order, so the two classes reference each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelraLix.Models
{
    /// <summary>
    /// A customer's order as the back end sends it.
    /// </summary>
    public class Order
    {
        [Key]
        public Guid OrderId { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Date is required, while both delivery dates are nullable and may stay unset.
        /// </summary>
        [Display(Name = "Data Comanda")]
        public DateTime Date { get; set; }
        [Display(Name = "Data d'entrega Estimada")]
        public DateTime? EstimatedDelivery { get; set; }
        [Display(Name = "Data d'entrega")]
        public DateTime? Delivery { get; set; }
        /// <summary>
        /// TotalAmount is stored as its own value and is not computed from the lines here.
        /// </summary>
        [Display(Name = "Import Total")]
        [DisplayFormat(DataFormatString = "{0:C}", ApplyFormatInEditMode = true)]
        public double TotalAmount { get; set; }
        public virtual List<OrderDetail> OrderDetails { get; set; }
        public Guid? StoreId { get; set; }
        public Store Store { get; set; }
        public virtual List<TransportOrder> TransportOrders { get; set; }
    }

    /// <summary>
    /// One line of an order.
    /// </summary>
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
        public double UnitPrice { get; set; }
        /// <summary>
        /// A line has its own optional StoreId, and nothing here keeps it equal to the order's
        /// StoreId.
        /// </summary>
        public Guid? StoreId { get; set; }
    }
}
