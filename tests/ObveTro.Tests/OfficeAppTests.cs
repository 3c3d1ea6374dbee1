/*
 * Tests the office web app in two ways: over HTTP with a cookie-keeping client for sign-in and
 * page rendering, and by calling its controllers directly in the test process. A single Office
 * fixture serves both the back end and the app for the whole class, so all tests share one
 * database and keep their names and emails distinct with Data.Unique. Test data is seeded straight
 * through the back end's Admin API with the Data helpers. Controllers are then driven through
 * create, list, edit and details, and results are checked from the view model or by reading the
 * back end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Mvc;
using BelraLix.Controllers;
using M = BelraLix.Models;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>
    /// The back end at the test configuration's ServerAdress (which the office app's WebAddress reads
    /// in-process), and the office app served against it.
    /// </summary>
    public class Office : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the back end exists and has an
        /// address by the time the app's configuration is rewritten.
        /// </summary>
        public readonly BackEnd Api = new BackEnd(new Uri(ConfigurationManager.AppSettings["ServerAdress"]).Port);
        public readonly Served App;

        public Office()
        {
            // Every occurrence of the fixed local address in the app's configuration is replaced
            // with the back end's actual address.
            App = new Served("BelraLix", "/Account/Login", 0, config => config.Replace("http://127.0.0.1:8080", Api.Address));
        }

        public void Dispose()
        {
            // Stops in the reverse order of creation: first the app, then the back end it calls.
            App.Dispose();
            Api.Dispose();
        }
    }

    /// <summary>The office app: sign-in and screens over HTTP, its controllers in-process.</summary>
    public class OfficeAppTests : IClassFixture<Office>
    {
        readonly Office office;

        public OfficeAppTests(Office office) { this.office = office; }

        /// <summary>
        /// Accepts any view or partial view result and casts its model; any other result, such as a
        /// redirect, fails the assertion.
        /// </summary>
        static T Model<T>(ActionResult result) { return (T)Assert.IsAssignableFrom<ViewResultBase>(result).Model; }

        /// <summary>
        /// A successful post redirects to the Index action.
        /// </summary>
        static void AssertRedirect(ActionResult result) { Assert.Equal("Index", Assert.IsType<RedirectToRouteResult>(result).RouteValues["action"]); }

        /// <summary>A form the service refused comes back with a message instead of going to the list.</summary>
        static void AssertRefused(Controller controller, ActionResult result)
        {
            Assert.IsType<ViewResult>(result);
            Assert.False(controller.ModelState.IsValid);
        }

        [DbFact]
        public void An_employee_signs_in_and_every_screen_renders()
        {
            // Profile 2 with no license or categories; the unique email keeps the Single lookups
            // working in the shared back end.
            var employee = Data.Employee(office.Api, Data.Unique("oficina") + "@x.cat", 2, "");
            // Redirects are not followed, so each 302 can be inspected, and the cookie container
            // keeps the sign-in cookie for later requests.
            var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
            string app = office.App.Address;

            // Before sign-in, a protected screen answers 302 and points to the login page.
            var bounced = browser.GetAsync(app + "/Stores").Result;
            Assert.Equal(HttpStatusCode.Found, bounced.StatusCode);
            Assert.StartsWith("/Account/Login", bounced.Headers.Location.OriginalString);

            Func<string, HttpResponseMessage> signIn = password =>
            {
                string form = browser.GetStringAsync(app + "/Account/Login").Result;
                // Each sign-in fetches a fresh form and scrapes its antiforgery token; the pattern
                // expects the hidden input's attributes in name, type, value order and yields an
                // empty token if the markup differs.
                string token = Regex.Match(form, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
                // returnUrl is the encoded /Stores, which a successful sign-in must redirect to.
                return browser.PostAsync(app + "/Account/Login?returnUrl=%2FStores", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "__RequestVerificationToken", token }, { "UserName", employee.Email }, { "Password", password } })).Result;
            };
            // A wrong password re-renders the form with status 200 and an error message instead of
            // redirecting.
            var refused = signIn("wrong!");
            Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
            Assert.Contains("Usuari o contrasenya incorrectes", refused.Content.ReadAsStringAsync().Result);
            var signedIn = signIn(employee.Password);
            Assert.Equal("/Stores", signedIn.Headers.Location.OriginalString);

            // Because redirects are not followed, a screen that bounces back to sign-in fails the
            // status check, and the screen's path goes into the failure message.
            foreach (string screen in new[] { "/Products", "/Products/Create", "/Stores", "/Stores/Create", "/Stocks", "/Stocks/Create",
                "/Employees", "/Employees/Create", "/DriverVehicle", "/DriverVehicle/Create" })
            {
                var page = browser.GetAsync(app + screen).Result;
                Assert.True(page.StatusCode == HttpStatusCode.OK, screen + ": " + page.StatusCode);
                Assert.Contains("Conductors i vehicles", page.Content.ReadAsStringAsync().Result);
            }
        }

        [DbFact]
        public async Task Products_are_listed_created_edited_and_show_their_stock()
        {
            // The controller is created directly and reaches the back end through the in-process
            // configuration.
            var controller = new ProductsController();
            string name = Data.Unique("Cadira");
            AssertRedirect(controller.Create(new M.Product { Name = name, Width = 40, Height = 90, Depth = 40, Weight = 5000, UnitPrice = 25.5, Active = true }));
            // The index lists every product in the shared back end, so the new one is picked out
            // by its unique name.
            var product = Model<List<M.Product>>(await controller.Index()).Single(p => p.Name == name);

            product.UnitPrice = 30;
            AssertRedirect(controller.Edit(product));
            var store = Data.Store(office.Api, Data.Unique("Central"), "41.38", "2.17");
            // Stock is added through the API rather than the controller, and the details screen
            // must still show it.
            office.Api.Post("/Admin/api/AdStocks", new { store.StoreId, product.ProductId, Items = 6 });

            var details = Model<M.Product>(await controller.Details(product.ProductId));
            Assert.Equal(30, details.UnitPrice);
            var stock = Assert.Single(details.Stocks);
            // Each stock row carries its store, so the store name and item count can be read from
            // the product's details.
            Assert.Equal((store.Name, 6), (stock.store.Name, stock.Items));
            Assert.Equal(30, Model<M.Product>(await controller.Edit(product.ProductId)).UnitPrice);

            // C# evaluates arguments left to right, so the assignment runs before Create is called
            // and each refusal uses a fresh controller whose ModelState holds only that call's
            // errors.
            AssertRefused(controller = new ProductsController(), controller.Create(new M.Product { Width = 1 }));
            // An edit that sends only an id and a price is refused.
            AssertRefused(controller = new ProductsController(), controller.Edit(new M.Product { ProductId = product.ProductId, UnitPrice = 1 }));
        }

        [DbFact]
        public async Task Stores_are_listed_created_edited_and_show_their_stock()
        {
            var controller = new StoresController();
            string name = Data.Unique("Nord");
            AssertRedirect(controller.Create(new M.Store { Name = name, Address = "Diagonal 1", City = "Barcelona", Country = "ES", Latitude = "41.40", Longitude = "2.17", Active = true }));
            var store = Model<List<M.Store>>(await controller.Index()).Single(s => s.Name == name);

            store.City = "Badalona";
            // Edit takes the id and the posted store as separate arguments.
            AssertRedirect(controller.Edit(store.StoreId, store));
            Assert.Equal("Badalona", Model<M.Store>(await controller.Edit(store.StoreId)).City);

            var product = Data.Product(office.Api, Data.Unique("Llum"));
            office.Api.Post("/Admin/api/AdStocks", new { store.StoreId, product.ProductId, Items = 9 });
            // A store's details model is its list of stock rows, each with its product.
            var stock = Assert.Single(Model<List<M.Stock>>(await controller.Details(store.StoreId)));
            Assert.Equal((product.Name, 9), (stock.product.Name, stock.Items));

            // A store without a name is refused, and so is an edit of an id that does not exist.
            AssertRefused(controller = new StoresController(), controller.Create(new M.Store { Address = "Diagonal 1", City = "Barcelona", Country = "ES" }));
            AssertRefused(controller = new StoresController(), controller.Edit(Guid.NewGuid(), new M.Store { StoreId = Guid.NewGuid(), Name = name }));
        }

        [DbFact]
        public async Task Stock_is_added_from_the_product_and_store_lists()
        {
            var controller = new StocksController();
            var product = Data.Product(office.Api, Data.Unique("Taula"));
            var store = Data.Store(office.Api, Data.Unique("Sud"), "41.37", "2.17");
            // The GET Create fills ViewBag with select lists of products and stores, which must
            // already include the ones just created.
            await controller.Create();
            Assert.Contains(((SelectList)controller.ViewBag.ProductId).Items.Cast<M.Product>(), p => p.ProductId == product.ProductId);
            Assert.Contains(((SelectList)controller.ViewBag.StoreId).Items.Cast<M.Store>(), s => s.StoreId == store.StoreId);

            AssertRedirect(await controller.Create(new M.Stock { ProductId = product.ProductId, StoreId = store.StoreId, Items = 4 }));
            // Posting stock for a pair that already has a row adds to it: 4 plus 1 gives one row
            // of 5, and Single would throw on a second row.
            AssertRedirect(await controller.Create(new M.Stock { ProductId = product.ProductId, StoreId = store.StoreId, Items = 1 }));
            var row = Model<List<M.Stock>>(await controller.Index()).Single(s => s.ProductId == product.ProductId);
            Assert.Equal((product.Name, 5), (row.product.Name, row.Items));

            // A quantity that is not a number keeps the form, with its drop-downs, and adds nothing.
            var invalid = new StocksController();
            // The error is added before the call, so Create sees an invalid model state just as it
            // would after a failed bind.
            invalid.ModelState.AddModelError("Items", "El valor no és vàlid.");
            Assert.IsType<ViewResult>(await invalid.Create(new M.Stock { ProductId = product.ProductId, StoreId = store.StoreId }));
            // The store drop-down is rebuilt for the returned form.
            Assert.NotNull(invalid.ViewBag.StoreId);
            // The total is still 5, so nothing was added.
            Assert.Equal(5, Model<List<M.Stock>>(await controller.Index()).Single(s => s.ProductId == product.ProductId).Items);
        }

        [DbFact]
        public async Task Employees_are_created_and_edited_with_driver_data_and_listed_by_surname_then_name()
        {
            var controller = new EmployeesController();
            var b = Data.Category(office.Api, Data.Unique("B"));
            var c = Data.Category(office.Api, Data.Unique("C"));
            await controller.Create();
            // Profile 4 appears in the drop-down with the text Conductor.
            Assert.Contains(((SelectList)controller.ViewBag.Profile).Cast<SelectListItem>(), p => p.Value == "4" && p.Text == "Conductor");
            string surname = Data.Unique("Zapater");
            // All three share one unique surname; the profile-2 employee is posted with no
            // category ids and the others with category b.
            foreach (string name in new[] { "Pau", "Anna", "Berta" })
                AssertRedirect(controller.Create(new M.Employee { Name = name, Surname = surname, Nif = "1X", BirthDate = new DateTime(1990, 1, 2),
                    Email = name + surname + "@x.cat", Password = "secret1", ActiveUser = true, Profile = name == "Berta" ? 2 : 4,
                    Driver = new M.Driver { LicenseId = "L-" + name, Active = true } }, name == "Berta" ? null : new[] { b.VehicleCategoryId }));

            var list = Model<List<M.Employee>>(await controller.Index());
            // The whole list, including employees left by other tests, must already be ordered by
            // surname and then by name.
            Assert.Equal(list.OrderBy(e => e.Surname).ThenBy(e => e.Name).Select(e => e.EmployeeId), list.Select(e => e.EmployeeId));
            Assert.Equal(new[] { "Anna", "Berta", "Pau" }, list.Where(e => e.Surname == surname).Select(e => e.Name));
            // Driver data was posted for the profile-2 employee too, yet the list returns none for
            // it.
            Assert.Null(list.Single(e => e.Name == "Berta" && e.Surname == surname).Driver);
            // The first of the group is the alphabetically first name.
            var anna = list.Where(e => e.Surname == surname).First();
            Assert.Equal(("Anna", "L-Anna", b.Name), (anna.Name, anna.Driver.LicenseId, anna.Driver.VehicleCategories.Single().Name));

            var edit = Model<M.Employee>(await controller.Edit(anna.EmployeeId));
            // The edit form preselects the employee's current profile.
            Assert.Equal("4", ((SelectList)controller.ViewBag.Profile).SelectedValue.ToString());
            edit.Driver.LicenseId = "L-2";
            edit.Driver.VehicleCategories = null; // as the form posts it: categories come as ids
            edit.Driver.Employee = null;
            // The posted category ids replace the driver's categories: after the edit only c
            // remains and b is gone.
            AssertRedirect(await controller.Edit(edit.EmployeeId, edit, new[] { c.VehicleCategoryId }));
            var read = office.Api.Get<ObveTro.Models.Employee>("/Admin/api/AdEmployees/" + anna.EmployeeId);
            Assert.Equal(("L-2", c.Name), (read.Driver.LicenseId, read.Driver.VehicleCategories.Single().Name));

            // An employee without email, password, driver data or category ids is refused.
            AssertRefused(controller = new EmployeesController(), controller.Create(new M.Employee { Name = "Sense", Surname = surname, Profile = 2 }, null));
        }

        [DbFact]
        public async Task Todays_drivers_and_vehicles_are_paired_from_the_create_page()
        {
            var controller = new DriverVehicleController();
            var store = Data.Store(office.Api, Data.Unique("Base"), "41.38", "2.17");
            var category = Data.Category(office.Api, Data.Unique("Furgó"));
            var van = Data.Vehicle(office.Api, Data.Unique("Kangoo"), category, store, refrigerated: false);
            var parked = Data.Vehicle(office.Api, Data.Unique("Vell"), category, store, refrigerated: false);
            // Deactivates the second vehicle, so it must be left off the create page.
            office.Api.Put("/Admin/api/AdVehicles/" + parked.VehicleId, new { parked.VehicleId, parked.Model, Active = false, parked.VehicleCategoryId, parked.StoreId });
            var driver = Data.Employee(office.Api, Data.Unique("conductor") + "@x.cat", 4, "L-V", category);
            // Same category and a license, but profile 2, so this employee must not be offered as
            // a driver.
            var clerk = Data.Employee(office.Api, Data.Unique("oficina") + "@x.cat", 2, "L-O", category);

            // The GET Create must list only active vehicles and driver employees.
            var page = Model<M.DriverVehicleModel>(await controller.Create());
            Assert.Contains(page.Vehicles, v => v.VehicleId == van.VehicleId);
            Assert.DoesNotContain(page.Vehicles, v => v.VehicleId == parked.VehicleId);
            Assert.Contains(page.Employees, e => e.EmployeeId == driver.EmployeeId);
            Assert.DoesNotContain(page.Employees, e => e.EmployeeId == clerk.EmployeeId);

            // Casting null to the assign model picks the posting overload over the parameterless
            // one; it pairs today's drivers and vehicles and answers with a partial view.
            var result = Assert.IsType<PartialViewResult>(controller.Create((M.DriverVehicleAssignModel)null));
            Assert.Equal("_PartialDriverVehicle", result.ViewName);
            // The category is unique to this test, so the only employee holding it must be paired
            // with the van.
            var pair = ((M.DriverVehicleAssignModel)result.Model).DriverVehicles.Single(p => p.VehicleId == van.VehicleId);
            Assert.Equal(driver.EmployeeId, pair.DriverId);
            // The new pair is stored and appears in the index list.
            Assert.Contains(Model<List<M.DriverVehicle>>(await controller.Index()), p => p.DriverVehicleId == pair.DriverVehicleId);
        }
    }
}
