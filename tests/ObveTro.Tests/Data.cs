/*
 * Builds test data by posting each entity to the Admin API and then reading the whole list back to
 * return the stored record with its generated id. Each lookup uses Single on a name, model or
 * email, so two records with the same key in one back end make the helper throw, and tests that
 * share a back end pass their keys through Unique. Helpers that take other entities send only
 * their ids, so those entities must be created first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveTro.Models;

namespace ObveTro.Tests
{
    /// <summary>Creates data through the Admin API and reads it back.</summary>
    static class Data
    {
        /// <summary>
        /// Appends a space and the first 8 of the 32 hex digits of a new GUID, so each call yields
        /// the name plus eight random hex characters.
        /// </summary>
        public static string Unique(string name) { return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        public static Product Product(Served api, string name, bool refrigerated = false, int size = 20, int weight = 1000)
        {
            // One size sets width, height and depth, so every product is a cube, and the unit
            // price is always 10.5.
            api.Post("/Admin/api/AdProducts", new { Name = name, Width = size, Height = size, Depth = size, Weight = weight, UnitPrice = 10.5, Refrigerated = refrigerated, Active = true });
            return api.Get<List<Product>>("/Admin/api/AdProducts").Single(p => p.Name == name);
        }

        public static Store Store(Served api, string name, string latitude, string longitude)
        {
            api.Post("/Admin/api/AdStores", new { Name = name, Address = "Carrer 1", City = "Barcelona", Country = "ES", Latitude = latitude, Longitude = longitude, Active = true });
            return api.Get<List<Store>>("/Admin/api/AdStores").Single(s => s.Name == name);
        }

        public static void Stock(Served api, Store store, Product product, int items)
        {
            api.Post("/Admin/api/AdStocks", new { store.StoreId, product.ProductId, Items = items });
        }

        public static VehicleCategory Category(Served api, string name)
        {
            api.Post("/Admin/api/AdVehicleCategories", new { Name = name, Active = true });
            return api.Get<List<VehicleCategory>>("/Admin/api/AdVehicleCategories").Single(c => c.Name == name);
        }

        public static Vehicle Vehicle(Served api, string model, VehicleCategory category, Store store, bool refrigerated, int size = 200, int maxWeight = 1000)
        {
            // The plate is the same for every vehicle, so only the model identifies it on
            // read-back; size fills all three maximum dimensions.
            api.Post("/Admin/api/AdVehicles", new { Brand = "Renault", Model = model, Plate = "1234ABC", Refrigerated = refrigerated, Active = true,
                MaxWidth = size, MaxHeight = size, MaxDepth = size, MaxWeight = maxWeight, category.VehicleCategoryId, store.StoreId });
            return api.Get<List<Vehicle>>("/Admin/api/AdVehicles").Single(v => v.Model == model);
        }

        public static Employee Employee(Served api, string email, int profile, string license, params VehicleCategory[] categories)
        {
            // Driver data is always sent, even for non-driver profiles, with an empty license or
            // with no categories.
            api.Post("/Admin/api/AdEmployees", new
            {
                Name = "Pere", Surname = email, Nif = "12345678Z", BirthDate = new DateTime(1980, 5, 1), Email = email,
                Password = "secret1", ActiveUser = true, Profile = profile,
                Driver = new { LicenseId = license, Active = true, VehicleCategories = categories.Select(c => new { c.VehicleCategoryId }) }
            });
            // The list is read only to find the id; the returned record comes from the
            // single-employee endpoint, and the tests read driver data from it.
            var id = api.Get<List<Employee>>("/Admin/api/AdEmployees").Single(e => e.Email == email).EmployeeId;
            return api.Get<Employee>("/Admin/api/AdEmployees/" + id);
        }

        public static Customer Customer(Served api, string email, string latitude, string longitude)
        {
            api.Post("/Admin/api/AdCustomers", new { NifCif = "B12345678", Name = "Bar", Address = "Rambla 1", City = "Barcelona", Country = "ES",
                Email = email, Password = "client1", Latitude = latitude, Longitude = longitude, Active = true });
            return api.Get<List<Customer>>("/Admin/api/AdCustomers").Single(c => c.Email == email);
        }

        public static Order Order(Served api, Customer customer, Product product, int quantity, params (Product, int)[] more)
        {
            // The first line is the given product and quantity, followed by each extra tuple;
            // every line gets a fresh detail id and the product's unit price.
            var lines = new[] { (product, quantity) }.Concat(more)
                .Select(l => new { OrderDetailId = Guid.NewGuid(), l.Item1.ProductId, Quantity = l.Item2, l.Item1.UnitPrice }).ToList();
            // The total is the sum of quantity times price, e.g. two products at 10.5 plus one at
            // 10.5 give 31.5.
            api.Post("/Admin/api/AdOrders", new { customer.CustomerId, Date = DateTime.Now, TotalAmount = lines.Sum(l => l.Quantity * l.UnitPrice), OrderDetails = lines });
            // Returns the customer's latest order by date, which is the one just posted as long as
            // the customer has no later-dated order.
            return api.Get<List<Order>>("/Admin/api/AdOrders").Where(o => o.CustomerId == customer.CustomerId).OrderBy(o => o.Date).Last();
        }
    }
}
