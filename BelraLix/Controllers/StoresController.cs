/*
 * Lists, shows, creates and edits stores by calling a remote JSON web service whose base addresses
 * come from WebAddress. Read actions await helpers that fetch a JSON string and deserialize it
 * with Json.NET. Write actions call blocking POST or PUT helpers and redirect to Index on a
 * success status code. Each helper builds its own HttpClient per call, and the controller keeps no
 * fields.
 */
using Newtonsoft.Json;
using BelraLix.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace BelraLix.Controllers
{
    /// <summary>
    /// Every action, including the public helper methods, needs an authenticated user.
    /// </summary>
    [Authorize]
    public class StoresController : Controller
    {
        // GET: Stores
        public async Task<ActionResult> Index()
        {
            var stores = await GeStoresAsync();

            return View(stores);
        }

        // GET: Stores/Details/5
        public async Task<ActionResult> Details(Guid id)
        {
            // The id is used against the stocks address, not the store address, so the view gets
            // the list of Stock entries returned for that id.
            var stock = await GetStockByIdAsync(id);
            return View(stock);
        }

        // GET: Stores/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: Stores/Create
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(Store store)
        {
            try
            {
                // A non-success status redisplays the form with the entered store and a
                // model-level error. An exception instead returns a view with no model, so the
                // entered values are not shown.
                if (InsertNewStore(store).IsSuccessStatusCode)
                    return RedirectToAction("Index");
                ModelState.AddModelError("", "El servei no ha desat el magatzem.");
                return View(store);
            }
            catch
            {
                return View();
            }
        }

        // GET: Stores/Edit/5
        public async Task<ActionResult> Edit(Guid id)
        {
            var store = await GetStoreByIdAsync(id);
            return View(store);
        }

        // POST: Stores/Edit/5
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(Guid id, Store store)
        {
            try
            {
                // An invalid model skips the service call entirely and falls through to the final
                // View().
                if (ModelState.IsValid)
                {
                    // The PUT address is built from store.StoreId, not from the route id
                    // parameter.
                    if (UpdateStoreById(store).IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat el magatzem.");
                }
            }
            catch
            {
                return View();
            }
            return View();
        }

        public async Task<List<Store>> GeStoresAsync()
        {
            using (var httpClient = new HttpClient())
            {
                // GetStringAsync throws on a non-success status, so the exception reaches the
                // action rather than producing an empty list.
                var jsonString = await httpClient.GetStringAsync(BelraLix.Models.WebAddress.StoreAddress);
                var stores = JsonConvert.DeserializeObject<List<Store>>(jsonString);
                return stores;
            }
        }

        public async Task<Store> GetStoreByIdAsync(Guid id)
        {
            using (var httpClient = new HttpClient())
            {
                // Guid.ToString() uses the hyphenated form, giving an address like base + "/" +
                // "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx".
                string apiString = BelraLix.Models.WebAddress.StoreAddress + "/" + id.ToString();
                var jsonString = await httpClient.GetStringAsync(apiString);
                var store = JsonConvert.DeserializeObject<Store>(jsonString);
                return store;
            }
        }

        /// <summary>
        /// Blocks on .Result, so a failed or unreachable service surfaces as an exception; a
        /// non-success status code is returned, not thrown, and Create shows it on the form.
        /// </summary>
        public HttpResponseMessage InsertNewStore(Store store)
        {
            string apiAddress = BelraLix.Models.WebAddress.StoreAddress;
            HttpClient client = new HttpClient();
            return client.PostAsJsonAsync(apiAddress, store).Result;
        }

        public HttpResponseMessage UpdateStoreById(Store store)
        {
            string apiAddress = BelraLix.Models.WebAddress.StoreAddress + "/" + store.StoreId.ToString();
            HttpClient client = new HttpClient();
            // Like InsertNewStore, this blocks on .Result and returns the status for Edit to
            // check.
            return client.PutAsJsonAsync(apiAddress, store).Result;
        }

        public async Task<List<Stock>> GetStockByIdAsync(Guid id)
        {
            using (var httpClient = new HttpClient())
            {
                string apiString = BelraLix.Models.WebAddress.StocksAddress + "/" + id;
                var jsonString = await httpClient.GetStringAsync(apiString);
                var stock = JsonConvert.DeserializeObject<List<Stock>>(jsonString);
                return stock;
            }
        }
    }
}
