using System.Web.Mvc;
using System.Net.Http;
using System.Collections.Generic;
using BelraLix.Models;
using Newtonsoft.Json;
using System.Web.UI.WebControls;
using System.Threading.Tasks;
using System;

namespace BelraLix.Controllers
{
    /// <summary>
    /// The Controller for Stock page
    /// </summary>
    [Authorize]
    public class StocksController : Controller
    {              
        /// <summary>
        /// Get all stock in the Stock table through the web api
        /// Call their information to index page
        /// </summary>      
        /// <returns></returns>
        // GET: Stock
        public async Task<ActionResult> Index()
        {
            List<Stock> stocks = await GetStocksAsync();
            return View(stocks);
        }

        // GET: Stock/Details/5
        public ActionResult Details(int id)
        {
            // The view receives no model for this id.
            return View();
        }

        /// <summary>
        /// In the create page, we want to show all the product names and all the store names.
        /// </summary>
        /// <returns></returns>
        // GET: Stock/Create
        public async Task<ActionResult> Create()
        {
            List<Product> products = await GetProductsAsync();
            // Stores are fetched only after the products call completes, so the page waits for
            // both calls in turn.
            List<Store> stores = await GeStoresAsync();

            // The ViewBag keys match the Stock property names, so the view's drop-downs post their
            // selected ids into those properties. Values are taken from ProductId and the text
            // shown from Name.
            ViewBag.ProductId = new SelectList(products, "ProductId", "Name");
            ViewBag.StoreId = new SelectList(stores, "StoreId", "Name");

            return View();
        }

        /// <summary>
        /// When we have input the valid data and post it, the post method will add a new data to the Stock table/
        /// </summary>
        /// <param name="stock"></param>
        /// <returns></returns>
        // POST: Stock/Create
        [HttpPost]
        public async Task<ActionResult> Create(Stock stock)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    if (InsertNewStock(stock).IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat l'estoc.");
                }

                // An invalid entry, or one the service refused, goes back to the form (with its
                // drop-downs) and its messages.
                return await Create();
            }
            catch
            {
                // Reached only when the post to the service throws, for example on a network
                // failure, so the user stays on the form.
                return View();
            }
        }

        // GET: Stock/Edit/5
        public ActionResult Edit(int id)
        {
            return View();
        }

        // POST: Stock/Edit/5
        [HttpPost]
        public ActionResult Edit(int id, FormCollection collection)
        {
            try
            {
                // Nothing is changed yet, so posting an edit always returns to the list.
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        // GET: Stock/Delete/5
        public ActionResult Delete(int id)
        {
            return View();
        }

        // POST: Stock/Delete/5
        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                // Nothing is deleted yet, so posting always returns to the list.
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        /// <summary>
        /// Uses to get all the stocks via the web api, returns a collection of Stock Objects
        /// </summary>
        /// <returns></returns>
        public async Task<List<Stock>> GetStocksAsync()
        {
            // A new client is created and disposed on every call.
            using (var httpClient = new HttpClient())
            {
                // GetStringAsync throws on a non-success status code. A body of "[]" yields an
                // empty list, and a body of "null" yields null.
                var result = JsonConvert.DeserializeObject<List<Stock>>(
                    await httpClient.GetStringAsync(WebAddress.StocksAddress));
                return result;
            }
        }

        /// <summary>
        /// Insert a new stock the the Stock table of database via the web api
        /// </summary>
        /// <param name="stock"></param>
        /// <returns></returns>
        public HttpResponseMessage InsertNewStock(Stock stock)
        {
            string stocksAddress = WebAddress.StocksAddress;
            var httpClient = new HttpClient();

            // Serialises the stock as JSON and blocks the request thread until the service
            // answers.
            HttpResponseMessage response = httpClient.PostAsJsonAsync(stocksAddress, stock).Result;

            return response;
        }        

        /// <summary>
        /// Uses to get all the products via the web api, returns a collection of Product Objects
        /// </summary>
        /// <returns></returns>
        public List<Product> GetProducts()
        {
            using (var httpClient = new HttpClient())
            {
                // Blocking counterpart of GetProductsAsync, waiting on the task's result.
                var result = JsonConvert.DeserializeObject<List<Product>>(
                httpClient.GetStringAsync(WebAddress.ProductAddress).Result);
                return result;
            }
        }

        /// <summary>
        /// Returns a collection of Products
        /// </summary>
        /// <returns></returns>
        public async Task<List<Product>> GetProductsAsync()
        {
            using (var httpClient = new HttpClient())
            {
                var result = JsonConvert.DeserializeObject<List<Product>>(
                    await httpClient.GetStringAsync(WebAddress.ProductAddress));
                return result;
            }
        }

        /// <summary>
        /// Returns a collection of Stores
        /// </summary>
        /// <returns></returns>
        public async Task<List<Store>> GeStoresAsync()
        {
            using (var httpClient = new HttpClient())
            {
                string result = await httpClient.GetStringAsync(WebAddress.StoreAddress);
                return JsonConvert.DeserializeObject<List<Store>>(result);
            }
        }
    }
}
