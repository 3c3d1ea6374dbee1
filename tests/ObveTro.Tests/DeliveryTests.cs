/*
 * Drives the back end's daily driver-vehicle pairing and its route planning through the Admin API
 * and checks what comes back. Each test class gets its own fixture instance, so pairs, stock and
 * orders from one class do not mix with another's. Every scenario first creates stores,
 * categories, vehicles and employees, then posts to AdDriverVehicles to pair them, and only after
 * that creates products, stock, customers and orders and reads AdRoutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveTro.Models;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>Today's driver-vehicle pairs, on a back end of its own (pairs are made once a day).</summary>
    public class DriverVehicleTests : IClassFixture<BackEnd>
    {
        readonly BackEnd api;

        public DriverVehicleTests(BackEnd api) { this.api = api; }

        [DbFact]
        public void Pairs_are_generated_once_a_day_giving_each_vehicle_the_driver_with_fewest_categories()
        {
            var store = Data.Store(api, "Central", "41.3851", "2.1734");
            var b = Data.Category(api, "B");
            var c = Data.Category(api, "C");
            var truck = Data.Category(api, "Camió");
            var van = Data.Vehicle(api, "Kangoo", b, store, refrigerated: false);
            // No employee holds the truck category, so this vehicle must stay unpaired.
            var lorry = Data.Vehicle(api, "Actros", truck, store, refrigerated: false);
            // Both drivers can drive the van's category; the one holding a single category must
            // get the van, while the profile-2 employee never shows up as paired or as a leftover
            // driver.
            var both = Data.Employee(api, "both@x.cat", 4, "L-BC", b, c);
            var onlyB = Data.Employee(api, "onlyb@x.cat", 3, "L-B", b);
            Data.Employee(api, "office@x.cat", 2, "", b);

            var first = api.Post("/Admin/api/AdDriverVehicles", new { }).ToObject<DriverVehicleAssignModel>();
            var pair = Assert.Single(first.DriverVehicles);
            Assert.Equal(onlyB.EmployeeId, pair.DriverId);
            Assert.Equal(van.VehicleId, pair.VehicleId);
            // Pairs are dated today, and the same-day repeat below must reuse them.
            Assert.Equal(DateTime.Today, pair.Date);
            // Drivers and vehicles left without a pair come back in the same response.
            Assert.Equal(both.EmployeeId, Assert.Single(first.Drivers).DriverId);
            Assert.Equal(lorry.VehicleId, Assert.Single(first.Vehicles).VehicleId);

            // A second request on the same day returns the existing pair and stores no new one:
            // the id matches and the list still holds a single row.
            var again = api.Post("/Admin/api/AdDriverVehicles", new { }).ToObject<DriverVehicleAssignModel>();
            Assert.Equal(pair.DriverVehicleId, Assert.Single(again.DriverVehicles).DriverVehicleId);
            Assert.Equal(pair.DriverVehicleId, Assert.Single(api.Get<List<DriverVehicle>>("/Admin/api/AdDriverVehicles")).DriverVehicleId);
        }
    }

    /// <summary>Today's delivery routes, on a back end of its own.</summary>
    public class RouteTests : IClassFixture<BackEnd>
    {
        readonly BackEnd api;

        public RouteTests(BackEnd api) { this.api = api; }

        [DbFact]
        public void Routes_split_orders_by_transport_check_vehicles_and_stock_and_are_saved()
        {
            var store = Data.Store(api, "Central", "41.3851", "2.1734");
            var b = Data.Category(api, "B");
            // Both vans are 100 on each side and carry 500; product weights are in grams against
            // vehicle limits in kilograms, as the load test's 6000 for 6 kg shows.
            var normalVan = Data.Vehicle(api, "Kangoo", b, store, refrigerated: false, size: 100, maxWeight: 500);
            var coldVan = Data.Vehicle(api, "Frigo", b, store, refrigerated: true, size: 100, maxWeight: 500);
            Data.Employee(api, "d1@x.cat", 4, "L1", b);
            Data.Employee(api, "d2@x.cat", 4, "L2", b);
            // Pairs both vans with the two drivers before any order exists.
            api.Post("/Admin/api/AdDriverVehicles", new { });

            var chair = Data.Product(api, "Cadira");
            var iceCream = Data.Product(api, "Gelat", refrigerated: true, size: 10);
            // 150 exceeds the vans' size of 100, so no van can carry this product.
            var wardrobe = Data.Product(api, "Armari", size: 150);
            // 600000 g is 600 kg, over the vans' 500 kg limit.
            var anvil = Data.Product(api, "Enclusa", size: 30, weight: 600000);
            Data.Stock(api, store, chair, 2);
            Data.Stock(api, store, iceCream, 5);
            Data.Stock(api, store, wardrobe, 5);
            Data.Stock(api, store, anvil, 5);
            var near = Data.Customer(api, "near@x.cat", "41.3900", "2.1700");
            var far = Data.Customer(api, "far@x.cat", "41.5000", "2.1000");
            // This order holds an ordinary and a refrigerated product and must be split between
            // the two vans.
            var mixed = Data.Order(api, near, chair, 2, (iceCream, 1));
            var tooBig = Data.Order(api, far, wardrobe, 1);
            var tooHeavy = Data.Order(api, far, anvil, 1);
            var tooMany = Data.Order(api, far, chair, 3);

            // Routes are only read here; the post further down saves them, and the orders are
            // checked again after that.
            var routes = api.Get<List<TransportRoute>>("/Admin/api/AdRoutes");
            Assert.Equal(2, routes.Count);
            var normal = Assert.Single(routes.Single(r => r.Vehicle.VehicleId == normalVan.VehicleId).TransportOrder);
            var cold = Assert.Single(routes.Single(r => r.Vehicle.VehicleId == coldVan.VehicleId).TransportOrder);
            // Transport type 1 carries the ordinary part and type 2 the refrigerated part of the
            // same order, each with only its own line.
            Assert.Equal((1, mixed.OrderId, chair.ProductId), (normal.OrderTranportType, normal.OrderId, Assert.Single(normal.OrderDetails).ProductId));
            Assert.Equal((2, mixed.OrderId, iceCream.ProductId), (cold.OrderTranportType, cold.OrderId, Assert.Single(cold.OrderDetails).ProductId));
            Assert.True(Assert.Single(normal.StoreRoutes).StoreCapable);
            Assert.True(Assert.Single(cold.StoreRoutes).StoreCapable);
            // Stripping the minutes must leave exactly 08:00 today, so the estimate falls in the 8
            // o'clock hour with zero seconds.
            Assert.Equal(DateTime.Today.AddHours(8), normal.EstimatedDate.Value.AddMinutes(-normal.EstimatedDate.Value.Minute));
            Assert.Equal(store.StoreId, normal.OrderDetails[0].StoreId);

            // Posting saves the planned routes, so the order read next carries both transport
            // orders and a store on every line.
            api.Post("/Admin/api/AdRoutes", new { });
            var saved = api.Get<Order>("/Admin/api/AdOrders/" + mixed.OrderId);
            Assert.Equal(new[] { 1, 2 }, saved.TransportOrders.Select(t => t.OrderTranportType).OrderBy(t => t));
            Assert.All(saved.OrderDetails, d => Assert.Equal(store.StoreId, d.StoreId));
            // Orders too large or too heavy for every van get no transport order at all.
            Assert.Empty(api.Get<Order>("/Admin/api/AdOrders/" + tooBig.OrderId).TransportOrders);
            Assert.Empty(api.Get<Order>("/Admin/api/AdOrders/" + tooHeavy.OrderId).TransportOrders);
            // Three chairs wanted, two in stock: no store can serve them.
            Assert.Empty(api.Get<Order>("/Admin/api/AdOrders/" + tooMany.OrderId).TransportOrders);
        }
    }

    /// <summary>The back end under a culture whose decimal separator is a dot.</summary>
    public class DotCultureBackEnd : Served
    {
        /// <summary>
        /// Rewrites every ca-ES in the served configuration to en-US before the ObveTro back end
        /// starts, which switches its culture.
        /// </summary>
        public DotCultureBackEnd() : base("ObveTro", "/Admin/api/AdProducts", 0, config => config.Replace("ca-ES", "en-US")) { }
    }

    /// <summary>Delivery routes on a back end whose culture writes decimals with a dot.</summary>
    public class RouteLoadTests : IClassFixture<DotCultureBackEnd>
    {
        readonly DotCultureBackEnd api;

        public RouteLoadTests(DotCultureBackEnd api) { this.api = api; }

        [DbFact]
        public void A_route_takes_what_its_vehicle_can_still_carry_from_the_nearest_store_with_stock()
        {
            var home = Data.Store(api, "Base", "41.3851", "2.1734");
            var other = Data.Store(api, "Nord", "41.4500", "2.2000");
            var b = Data.Category(api, "B");
            // A 10 kg limit with 6 kg sacks leaves room for one sack plus light items, e.g. 6 +
            // 0.1 fits but 6 + 6 = 12 does not.
            Data.Vehicle(api, "Kangoo", b, home, refrigerated: false, maxWeight: 10);
            Data.Employee(api, "d@x.cat", 4, "L1", b);
            api.Post("/Admin/api/AdDriverVehicles", new { });

            var sack = Data.Product(api, "Sac", weight: 6000);
            var lamp = Data.Product(api, "Llum", weight: 100);
            // The sack is stocked only at the home store and the lamp only at the other store, so
            // any lamp line has to come from the other store.
            Data.Stock(api, home, sack, 10);
            Data.Stock(api, other, lamp, 10);
            // Three customers at slightly increasing latitude, each ordering a single item.
            var first = Data.Order(api, Data.Customer(api, "c1@x.cat", "41.3900", "2.1700"), sack, 1);
            Data.Order(api, Data.Customer(api, "c2@x.cat", "41.3950", "2.1700"), sack, 1);
            var lamps = Data.Order(api, Data.Customer(api, "c3@x.cat", "41.4000", "2.1700"), lamp, 1);

            var route = Assert.Single(api.Get<List<TransportRoute>>("/Admin/api/AdRoutes"));
            // 6 kg and 6 kg do not both fit a 10 kg van; the lamp is only in the other store.
            Assert.Equal(new[] { first.OrderId, lamps.OrderId }, route.TransportOrder.Select(t => t.OrderId));
            // The lamp line is sourced from the store that holds it, not from the vehicle's home
            // store.
            Assert.Equal(other.StoreId, route.TransportOrder[1].OrderDetails.Single().StoreId);
            // Every estimate in the route falls in the 8 o'clock hour.
            Assert.All(route.TransportOrder, t => Assert.Equal(8, t.EstimatedDate.Value.Hour));
        }
    }
}
