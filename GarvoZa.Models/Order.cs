/*
 * Describes a customer order: who placed it, when it was placed and delivered, its total amount,
 * its detail lines and an optional store, with Catalan labels for views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace GarvoZa.Models
{
    public class Order
    {
        [Key]
        public Guid OrderId { get; set; }
        public Guid CustomerId { get; set; }
        public virtual Customer Customer { get; set; }
        [Display(Name = "Data Comanda")]
        public DateTime Date { get; set; }
        [Display(Name = "Data d'entrega Estimada")]
        public DateTime? EstimatedDelivery { get; set; }
        [Display(Name = "Data d'entrega")]
        public DateTime? Delivery { get; set; }
        [Display(Name = "Import Total")]
        [DisplayFormat(DataFormatString = "{0:C}", ApplyFormatInEditMode = true)]
        public Double TotalAmount { get; set; }
        public virtual List<OrderDetail> OrderDetails { get; set; }

        /// <summary>
        /// Nullable, so an order need not be tied to a store.
        /// </summary>
        public Guid? StoreId { get; set; }

        public Store Store { get; set; }
    }
}
