/*
 * Lists, shows, creates and edits products for signed-in users by calling an HTTP service whose
 * base addresses come from Models.WebAddress. Read actions await helper methods that fetch JSON
 * with HttpClient and deserialize it with Json.NET into Product objects for the views. Create and
 * Edit posts send the product as JSON by POST or PUT, redirect to the list on a success status,
 * and otherwise show the form again. Details and Edit look up the same Guid but at two different
 * service addresses.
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
    /// [Authorize] covers every action, so anonymous requests are refused before any service call
    /// is made.
    /// </summary>
    [Authorize]
    public class ProductsController : Controller
    {
        // GET: Products
        public async Task<ActionResult> Index()
        {


            // The whole list comes from one GET; an empty JSON array gives an empty list to the
            // view.
            var products = await GetProductsAsync();

            return View(products);
        }

        // GET: Products/Details/5
        public async Task<ActionResult> Details(System.Guid id)
        {

            // Reads from ProductDetailsAddress rather than ProductAddress, yet deserializes into
            // the same Product type.
            var productDetails = await GetProductDetailsByIdAsync(id);

            return View(productDetails);
        }

        // GET: Products/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: Products/Create
        [HttpPost]
        public ActionResult Create(Models.Product product)
        {
            try
            {
                // When validation fails the service is not called, and the form is shown again
                // with its validation messages.
                if (ModelState.IsValid)
                {
                    // A non-success status from the service keeps the form, with a message.
                    var task = InsertNewProduct(product);
                    Task.WaitAll(task);

                    // Reading Result does not block here, because WaitAll has already completed
                    // the task.
                    if (task.Result.IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat el producte.");
                }

            }
            catch
            {
                // Any exception, including the AggregateException that WaitAll throws when the
                // request fails, returns the form view without passing a model.
                return View();
            }

            return View();
        }

        // GET: Products/Edit/5
        public async Task<ActionResult> Edit(System.Guid id)
        {

            var product = await GetProductByIdAsync(id);
            return View(product);
        }

        // POST: Products/Edit/5
        [HttpPost]
        public ActionResult Edit(Models.Product product)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // The PUT address is built from the posted ProductId, so that value must come
                    // back with the form for the right product to be updated.
                    var task = UpdateProductById(product);
                    // Blocks the request thread until the PUT finishes; a rejected update keeps
                    // the form, with a message.
                    Task.WaitAll(task);

                    if (task.Result.IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat el producte.");
                }
            }
            catch
            {
                return View();
            }

            return View();
        }

        // POST: Products/Delete/5
        [HttpPost]
        public ActionResult Delete(int id, FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        public async Task<List<Product>> GetProductsAsync()
        {
            using (HttpClient client = new HttpClient())
            {
                // GetStringAsync throws on a non-success status, so an unreachable or failing
                // service surfaces as an exception in the calling action.
                var responseBody = await client.GetStringAsync(Models.WebAddress.ProductAddress);

                return JsonConvert.DeserializeObject<List<Product>>(responseBody);
            }
        }

        public async Task<Product> GetProductByIdAsync(System.Guid id)
        {

            using (HttpClient client = new HttpClient())
            {
               // The Guid's default ToString gives the hyphenated 36-character form, appended
               // after a slash.
               var address = Models.WebAddress.ProductAddress + "/" + id.ToString(); 
               var responseBody = await client.GetStringAsync(address);

                return JsonConvert.DeserializeObject<Product>(responseBody);
            }



        }

        public Task<HttpResponseMessage> InsertNewProduct(Product product)
        {

            var address = Models.WebAddress.ProductAddress;

            var client = new HttpClient();

            // The task is returned without awaiting it; Create waits on it and checks the status
            // code.
            return client.PostAsJsonAsync<Product>(address, product);

        }



        public Task<HttpResponseMessage> UpdateProductById(Product product)
        {

            // Same address shape as GetProductByIdAsync: ProductAddress, a slash, then the Guid.
            var address = Models.WebAddress.ProductAddress + "/" + (product.ProductId).ToString();

            var client = new HttpClient();

            return client.PutAsJsonAsync<Product>(address, product);

        }


        public async Task<Product> GetProductDetailsByIdAsync(System.Guid id)
        {

            using (HttpClient client = new HttpClient())
            {
                var address = Models.WebAddress.ProductDetailsAddress + "/" + id.ToString();
                var responseBody = await client.GetStringAsync(address);

                return JsonConvert.DeserializeObject<Product>(responseBody);
            }



        }

    }
}
