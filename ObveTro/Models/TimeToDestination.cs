/*
 * Pairs a route with an order, giving distance in metres and estimated minutes. Sorting compares
 * only Time.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObveTro.Models
{
    public class TimeToDestination : IComparable<TimeToDestination>
    {
        public double Distance { get; set; }
        public Guid TransportRouteId { get; set; }
        public TransportRoute TransportRoute { get; set; }
        public Guid TransportOrderId { get; set; }
        public TransportOrder TransportOrder { get; set; }

        /// <summary>
        /// Distance over 200 plus 5 minutes per earlier stop, truncated: 3000 m after 2 stops gives
        /// 15 + 10 = 25.
        /// </summary>
        public int Time { get; set; }

        #region IComparable<TimeToDestination> Members

        public int CompareTo(TimeToDestination other)
        {
            return this.Time.CompareTo(other.Time);
        }

        #endregion

    }
}
