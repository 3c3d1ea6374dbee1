using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    /// <summary>
    /// Helper class that stores the time or distance between transport orders and routes, depending
    /// on the current status of the OrderGrouperController
    /// </summary>
    public class TimeToDestination: IComparable<TimeToDestination>
    {
        

        public double Distance { get; set; }

        public Guid TransportRouteId { get; set; }

        public TransportRoute TransportRoute { get; set; }

        public Guid TransportOrderId { get; set; }

        public TransportOrder TransportOrder { get; set; }

        /// <summary>
        /// Sorting uses Time only; Distance plays no part in the order.
        /// </summary>
        public int Time { get; set; }

        public int CompareTo(TimeToDestination other)
        {
            // Ascending by Time, so after Sort() the quickest destination comes first.
            return this.Time.CompareTo(other.Time);
        }

    }
}
