/*
 * Pairs a store with its distance in metres to one transport order, and with whether it has stock
 * for every line. Sorting puts the nearest store first.
 */
using System;
using System.Web;

namespace ObveTro.Models
{
    public class StoreRoute : IComparable<StoreRoute>
    {
        public Guid StoreRouteId { get; set; }
        public Guid StoreId { get; set; }
        public Store Store { get; set; }
        public double Distance { get; set; }
        public bool StoreCapable { get; set; }

        public int CompareTo(StoreRoute obj)
        {
            return this.Distance.CompareTo(obj.Distance);
        }
    }
}
