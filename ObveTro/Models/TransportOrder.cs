/*
 * Entity for one transport of an order; it references the Order and the TransportRoute it travels
 * on, lists its order details, and holds the planned and actual delivery dates.
 */
namespace ObveTro.Models
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class TransportOrder
    {
        [Key]
        public Guid TranportOrderId { get; set; }

        [Required]
        public Guid OrderId { get; set; }

        [ForeignKey("OrderId")]
        public Order Order { get; set; }

        [Required]
        public int OrderTranportType { get; set; }

        public virtual List<OrderDetail> OrderDetails { get; set; }
      
        public DateTime? EstimatedDate { get; set; }

        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Weight, Volume and the lists marked NotMapped are not stored, so they hold default
        /// values after a database load.
        /// </summary>
        [NotMapped]
        public int Weight { get; set; }

        [NotMapped]
        public int Volume { get; set; }
        
        [NotMapped]
        public virtual List<Vehicle> CapableVehicles { get; set; }

        /// <summary>
        /// This Guid cannot be null, so every stored transport order must point to a route.
        /// </summary>
        public Guid TransportRouteId { get; set; }

        [ForeignKey("TransportRouteId")]
        public TransportRoute TransportRoute { get; set; }

        
        [NotMapped]
        public virtual List<StoreRoute> StoreRoutes { get; set; }

        
        [NotMapped]
        public virtual List<TimeToDestination> TimeToDestinations { get; set; }

        public bool Assigned { get; set; }


    }
}
