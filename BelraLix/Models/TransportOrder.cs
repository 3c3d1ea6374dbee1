using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Web;

namespace BelraLix.Models
{
    public class TransportOrder
    {
        /// <summary>
        /// The property name is spelled TranportOrderId; the key column takes that name.
        /// </summary>
        [Key]
        public Guid TranportOrderId { get; set; }

        [Required]
        public Guid OrderId { get; set; }

        [ForeignKey("OrderId")]
        public Order Order { get; set; }

        /// <summary>
        /// Stored as a plain int with no enum attached, so any integer is accepted.
        /// </summary>
        [Required]
        public int OrderTranportType { get; set; }

        

        /// <summary>
        /// The lines making up this order.
        /// </summary>
        public virtual List<OrderDetail> OrderDetails { get; set; }

        /// <summary>
        /// Both dates are nullable: null means not yet estimated or not yet delivered.
        /// </summary>
        public DateTime? EstimatedDate { get; set; }
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Computed Local Weight of the transportOrder
        /// </summary>
        [NotMapped]
        public int Weight { get; set; }
        /// <summary>
        /// Computed Local Volume of the Transport order
        /// </summary>
        [NotMapped]
        public int Volume { get; set; }


        /// <summary>
        /// Computed list of capable vehicles to carry the transport
        /// order. This variable need recalcullation after each transport order modification
        /// </summary>
        [NotMapped]
        public virtual List<Vehicle> CapableVehicles { get; set; }


        /// <summary>
        /// If a transportRoute is assigned, it's PrimaryKey will be explicited here
        /// </summary>
        public Guid TransportRouteId { get; set; }

        /// <summary>
        /// In case of transportRoute asignation, it's object will be loaded and related from here.
        /// When database persistency occurs, Only it's PrimaryKey will be saved.
        /// </summary>
        [ForeignKey("TransportRouteId")]
        public TransportRoute TransportRoute { get; set; }


        /// <summary>
        /// Computed list of StoreRoutes. 
        /// This variable need recalcullation after each transport order modification
        /// </summary>
        [NotMapped]
        public virtual List<StoreRoute> StoreRoutes { get; set; }

        /// <summary>
        /// Not stored; times or distances from this order to candidate routes, to be rebuilt after
        /// the order changes.
        /// </summary>
        [NotMapped]
        public virtual List<TimeToDestination> TimeToDestinations { get; set; }

        /// <summary>
        /// Stored alongside TransportRouteId; nothing here keeps the two in step.
        /// </summary>
        public Boolean Assigned { get; set; }
    }
}
