/*
 * Entity for one dated delivery route from a store, run by an assigned vehicle, holding its stop
 * count, minutes and the transport orders it serves.
 */
namespace ObveTro.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class TransportRoute
    {

        [Key]
        public Guid TransportRouteId { get; set; }
        
        public int Code { get; set; }
        
        public string Name { get; set; }
        
        public DateTime Date { get; set; }
        
        public Guid StoreId { get; set; }
        
        public Store Store { get; set; }
        
        public Guid VehicleId { get; set; }
        
        public DriverVehicle Vehicle { get; set; }

        public int StopNumbers { get; set; }

        public int Minutes { get; set; }

        /// <summary>
        /// Position, load and the NotMapped lists are kept only in memory and are not saved with
        /// the route.
        /// </summary>
        [NotMapped]
        public double Latitude { get; set; }
        [NotMapped]
        public double Longitude { get; set; }
        [NotMapped]
        public double Volume { get; set; }
        [NotMapped]
        public int Weight { get; set; }

        /// <summary>
        /// Holds the orders whose TransportRouteId points at this route; it is virtual so it can be
        /// lazily loaded.
        /// </summary>
        public virtual List<TransportOrder> TransportOrder { get; set; }

        [NotMapped]
        public virtual List<TimeToDestination> NextDestinations { get; set; }

        [NotMapped]
        public string[] Description { get; set; }


    }

}
