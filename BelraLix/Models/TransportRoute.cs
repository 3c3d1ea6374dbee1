using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    /// <summary>
    /// A delivery run leaving from one store with one vehicle; Latitude, Longitude, Volume and
    /// Weight are not stored and must be recomputed after the route is loaded.
    /// </summary>
    public class TransportRoute
    {
        [Key]
        public Guid TransportRouteId { get; set; }
        public int Code { get; set; }
        public String Name { get; set; }
        public DateTime Date { get; set; }

        

        public Guid StoreId { get; set; }
        public Store Store { get; set; }

        public Guid VehicleId { get; set; }
        /// <summary>
        /// VehicleId feeds a property typed DriverVehicle, not Vehicle, so the link goes through
        /// that class.
        /// </summary>
        public DriverVehicle Vehicle { get; set; }

        /// <summary>
        /// Stored counters that nothing here updates when orders are added or removed.
        /// </summary>
        public int StopNumbers { get; set; }
        public int Minutes { get; set; }

        [NotMapped]
        public double Latitude { get; set; }
        [NotMapped]
        public double Longitude { get; set; }
        /// <summary>
        /// Volume is a double here but an int on TransportOrder, so totals summed from orders
        /// change type.
        /// </summary>
        [NotMapped]
        public double Volume { get; set; }
        [NotMapped]
        public int Weight { get; set; }

        /// <summary>
        /// The orders carried on this route; each one points back through its TransportRouteId.
        /// </summary>
        public virtual List<TransportOrder> TransportOrder { get; set; }

        /// <summary>
        /// NextDestinations is a non persistent list of the TimeToDestinations relatives to the transport.
        /// This List will be recalculated after any modification (AddOrder, DeleteOrder, calculate Route).
        /// This List will contain the ordered time to destinations related to the transport Route.
        /// </summary>
        [NotMapped]
        public virtual List<TimeToDestination> NextDestinations { get; set; }


        /// <summary>
        /// Description is to calculate the times necessary to collect all orders of a transport in order.
        /// That means the total time of the travel visiting the stores and sending the vehicle back to the
        /// starting store (Boss).
        /// 
        /// In order to transform this text information we will need to use the NextDestinatinos property(List) 
        /// of TimeToDestination
        /// </summary>
        [NotMapped]
        public String Description { get; set; }

    }
}
