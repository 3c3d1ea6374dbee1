using System;
using System.Collections.Generic;
using System.Linq;
using ObveTro.Models;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>The Admin API, over HTTP against the served back end.</summary>
    public class AdminApiTests : IClassFixture<BackEnd>
    {
        readonly BackEnd api;

        public AdminApiTests(BackEnd api) { this.api = api; }

        [DbFact]
        public void Products_are_created_listed_read_and_updated()
        {
            api.Post("/Admin/api/AdProducts", new { Name = "Taula", Width = 80, Height = 75, Depth = 80, Weight = 12000, UnitPrice = 99.5, Active = true });
            api.Post("/Admin/api/AdProducts", new { Name = "Gelat", Width = 10, Height = 10, Depth = 10, Weight = 500, UnitPrice = 3.2, Refrigerated = true, Active = true });
            var products = api.Get<List<Product>>("/Admin/api/AdProducts");
            var table = products.Single(p => p.Name == "Taula");
            Assert.Contains(products, p => p.Name == "Gelat" && p.Refrigerated);

            string id = table.ProductId.ToString();
            Assert.Equal(99.5, api.Get<Product>("/Admin/api/AdProducts/" + id).UnitPrice);

            api.Put("/Admin/api/AdProducts/" + id, new { table.ProductId, table.Name, table.Width, table.Height, table.Depth, table.Weight, UnitPrice = 120.0, table.Active });
            Assert.Equal(120.0, api.Get<Product>("/Admin/api/AdProducts/" + id).UnitPrice);
        }

        [DbFact]
        public void Product_detail_shows_its_stock_rows_and_their_stores()
        {
            var product = Data.Product(api, Data.Unique("Armari"));
            var north = Data.Store(api, Data.Unique("Nord"), "41.40", "2.17");
            var south = Data.Store(api, Data.Unique("Sud"), "41.37", "2.17");
            Data.Stock(api, north, product, 4);
            Data.Stock(api, south, product, 6);

            var detail = api.Get<Product>("/Admin/api/AdProductDetail/" + product.ProductId);
            Assert.Equal(product.Name, detail.Name);
            Assert.Equal(new[] { north.Name + ":4", south.Name + ":6" },
                detail.Stocks.Select(s => s.store.Name + ":" + s.Items).OrderBy(s => s));
        }

        [DbFact]
        public void Stores_are_created_listed_read_and_updated()
        {
            var store = Data.Store(api, Data.Unique("Magatzem"), "41.38", "2.17");
            Assert.Equal("41.38", api.Get<Store>("/Admin/api/AdStores/" + store.StoreId).Latitude);
            store.City = "Girona";
            api.Put("/Admin/api/AdStores/" + store.StoreId, store);
            Assert.Equal("Girona", api.Get<List<Store>>("/Admin/api/AdStores").Single(s => s.StoreId == store.StoreId).City);
        }

        [DbFact]
        public void Stock_rows_are_added_to_and_listed_by_store()
        {
            var product = Data.Product(api, Data.Unique("Llum"));
            var store = Data.Store(api, Data.Unique("Est"), "41.38", "2.18");
            Data.Stock(api, store, product, 3);
            Data.Stock(api, store, product, 7);

            var row = api.Get<List<Stock>>("/Admin/api/AdStocks").Single(s => s.ProductId == product.ProductId);
            Assert.Equal(10, row.Items);
            Assert.Equal(product.Name, row.product.Name);
            var ofStore = api.Get<List<Stock>>("/Admin/api/AdStocks/" + store.StoreId);
            Assert.Equal(10, Assert.Single(ofStore).Items);
        }

        [DbFact]
        public void Vehicles_are_created_listed_read_and_updated()
        {
            var category = Data.Category(api, Data.Unique("B"));
            var store = Data.Store(api, Data.Unique("Oest"), "41.38", "2.10");
            var vehicle = Data.Vehicle(api, Data.Unique("Kangoo"), category, store, refrigerated: false);
            vehicle.Plate = "9999ZZZ";
            api.Put("/Admin/api/AdVehicles/" + vehicle.VehicleId, new { vehicle.VehicleId, vehicle.Model, vehicle.Plate, vehicle.Active,
                vehicle.MaxWidth, vehicle.MaxHeight, vehicle.MaxDepth, vehicle.MaxWeight, vehicle.VehicleCategoryId, vehicle.StoreId });
            Assert.Equal("9999ZZZ", api.Get<Vehicle>("/Admin/api/AdVehicles/" + vehicle.VehicleId).Plate);
        }

        [DbFact]
        public void Vehicle_categories_are_created_listed_read_and_updated()
        {
            var category = Data.Category(api, Data.Unique("C"));
            api.Put("/Admin/api/AdVehicleCategories/" + category.VehicleCategoryId, new { category.VehicleCategoryId, category.Name, Active = false });
            Assert.False(api.Get<VehicleCategory>("/Admin/api/AdVehicleCategories/" + category.VehicleCategoryId).Active);
        }

        [DbFact]
        public void Employees_are_created_with_driver_and_categories_and_updated()
        {
            var b = Data.Category(api, Data.Unique("B"));
            var c = Data.Category(api, Data.Unique("C"));
            var employee = Data.Employee(api, Data.Unique("conductor") + "@x.cat", 4, "LIC-1", b);
            Assert.Equal("LIC-1", employee.Driver.LicenseId);
            Assert.Equal(new[] { b.Name }, employee.Driver.VehicleCategories.Select(v => v.Name));

            api.Put("/Admin/api/AdEmployees/" + employee.EmployeeId, new
            {
                employee.EmployeeId, employee.Name, Surname = "Nou", employee.Nif, employee.BirthDate, employee.Email,
                employee.Password, employee.ActiveUser, Profile = 5,
                Driver = new { LicenseId = "LIC-2", Active = true, VehicleCategories = new[] { new { c.VehicleCategoryId } } }
            });
            var read = api.Get<Employee>("/Admin/api/AdEmployees/" + employee.EmployeeId);
            Assert.Equal("Nou", read.Surname);
            Assert.Equal("LIC-2", read.Driver.LicenseId);
            Assert.Equal(new[] { c.Name }, read.Driver.VehicleCategories.Select(v => v.Name));
            Assert.Contains(api.Get<List<Employee>>("/Admin/api/AdEmployees"), e => e.EmployeeId == employee.EmployeeId);

            // A category given twice cannot be written: the update fails and leaves the categories as they were.
            Assert.ThrowsAny<Exception>(() => api.Put("/Admin/api/AdEmployees/" + employee.EmployeeId, new
            {
                employee.EmployeeId, employee.Name, Surname = "Nou", employee.Nif, employee.BirthDate, employee.Email,
                employee.Password, employee.ActiveUser, Profile = 5,
                Driver = new { LicenseId = "LIC-2", Active = true, VehicleCategories = new[] { new { b.VehicleCategoryId }, new { b.VehicleCategoryId } } }
            }));
            Assert.Equal(new[] { c.Name }, api.Get<Employee>("/Admin/api/AdEmployees/" + employee.EmployeeId).Driver.VehicleCategories.Select(v => v.Name));
        }

        [DbFact]
        public void An_office_profile_keeps_no_driver_row()
        {
            var b = Data.Category(api, Data.Unique("B"));
            var employee = Data.Employee(api, Data.Unique("conductor") + "@x.cat", 4, "LIC-3", b);
            api.Put("/Admin/api/AdEmployees/" + employee.EmployeeId, new
            {
                employee.EmployeeId, employee.Name, employee.Surname, employee.Nif, employee.BirthDate, employee.Email,
                employee.Password, employee.ActiveUser, Profile = 2,
                Driver = new { LicenseId = "LIC-3", Active = true, VehicleCategories = new[] { new { b.VehicleCategoryId } } }
            });
            Assert.Null(api.Get<Employee>("/Admin/api/AdEmployees/" + employee.EmployeeId).Driver);
        }

        [DbFact]
        public void Customers_are_created_and_updated_and_their_details_list_their_orders()
        {
            var customer = Data.Customer(api, Data.Unique("client") + "@x.cat", "41.39", "2.16");
            customer.City = "Sabadell";
            api.Put("/Admin/api/AdCustomers/" + customer.CustomerId, customer);
            Assert.Equal("Sabadell", api.Get<Customer>("/Admin/api/AdCustomers/" + customer.CustomerId).City);

            var product = Data.Product(api, Data.Unique("Cadira"));
            Data.Order(api, customer, product, 2);
            var details = api.Get<Customer>("/Admin/api/AdCustomerDetails/" + customer.CustomerId);
            Assert.Equal(2 * product.UnitPrice, Assert.Single(details.Orders).TotalAmount);
        }

        [DbFact]
        public void Orders_are_created_read_with_details_and_deleted()
        {
            var customer = Data.Customer(api, Data.Unique("client") + "@x.cat", "41.39", "2.16");
            var product = Data.Product(api, Data.Unique("Sofa"));
            var order = Data.Order(api, customer, product, 3);

            var read = api.Get<Order>("/Admin/api/AdOrders/" + order.OrderId);
            Assert.Equal(3, Assert.Single(read.OrderDetails).Quantity);

            api.Delete("/Admin/api/AdOrders/" + order.OrderId);
            Assert.DoesNotContain(api.Get<List<Order>>("/Admin/api/AdOrders"), o => o.OrderId == order.OrderId);
        }

        [DbFact]
        public void An_employee_signs_in_with_email_and_password()
        {
            var b = Data.Category(api, Data.Unique("B"));
            var employee = Data.Employee(api, Data.Unique("oficina") + "@x.cat", 6, "LIC-4", b);

            var user = api.Post("/Admin/api/AdValidate", new { UserName = employee.Email, Password = employee.Password }).ToObject<WebUser>();
            Assert.Equal(employee.EmployeeId, user.UserId);
            Assert.Equal(6, user.Roles);
            var wrong = api.Post("/Admin/api/AdValidate", new { UserName = employee.Email, Password = "wrong!" }).ToObject<WebUser>();
            Assert.Null(wrong.UserId);
            // The sign-in's reader must not keep the database from taking writes.
            Data.Category(api, Data.Unique("D"));
        }

        [Fact]
        public void Security_names_the_roles_of_each_set_bit()
        {
            Assert.Equal(new[] { "User", "Driver" }, Security.CreateRoleStringFromInt(5));
            Assert.Equal(new[] { "Office", "Administrator" }, Security.CreateRoleStringFromInt(10));
            Assert.Empty(Security.CreateRoleStringFromInt(0));
        }
    }
}
