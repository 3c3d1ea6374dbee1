/*
 * Pairs a store with a distance and a capability flag, ordered by distance so that sorting puts
 * the nearest store first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BelraLix.Models
{
    public class StoreRoute: IComparable<StoreRoute>
    {
        public Guid StoreRouteId { get; set; }

        public Guid StoreId{ get; set; }
        public Store Store { get; set; }

        public double Distance { get; set; }

        public bool StoreCapable { get; set; }

        /// <summary>
        /// Compares only Distance, so two routes to different stores at equal distance compare as
        /// equal.
        /// </summary>
        public int CompareTo(StoreRoute obj)
        {
            return this.Distance.CompareTo(obj.Distance);
        }

    }
}
