/*
 * Serves the pages that pair drivers with vehicles, getting all data as JSON from a remote web
 * service at addresses held in WebAddress. Index lists the existing pairs. GET Create loads
 * vehicles and employees and keeps only active vehicles and eligible drivers for the form. POST
 * Create asks the service to generate pairs and renders the reply in a partial view. Each fetch
 * opens its own HttpClient, and no state is kept between requests.
 */
using BelraLix.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace BelraLix.Controllers
{
    /// <summary>
    /// Every action here needs an authenticated user, since the attribute applies to the whole
    /// controller.
    /// </summary>
    [Authorize]
    public class DriverVehicleController : Controller
    {

        // GET: /DriverVehicle/
        public async Task<ActionResult> Index()
        {
            List<DriverVehicle> dvl = await GetDriverVehiclesAsync();
            return View(dvl);
        }

        // GET: /DriverVehicle/Create
        public async Task<ActionResult> Create()
        {
            DriverVehicleModel dv = new DriverVehicleModel();
            List<Vehicle> v = await GetVehiclesAsync();
            // Inactive vehicles are dropped so they can't be picked on the form.
            dv.Vehicles = v.Where(m => m.Active).ToList();
            List<Employee> drv = await GetEmployeesAsync();
            // Only employees whose Driver is set and active, with Profile strictly between Office and
            // Administrator (so 3 to 7), are offered. The null check must stay before m.Driver.Active.
            dv.Employees = drv.Where(m => m.Driver != null && m.Driver.Active && m.Profile > (int)SecurityProfile.Office && m.Profile < (int)SecurityProfile.Administrator).ToList();
            return View(dv);
        }
        // POST: /DriverVehicle/Create
        [HttpPost]
        public ActionResult Create(DriverVehicleAssignModel prova)
        {
            try
            {
                // An exception thrown while generating, such as a failed request, falls to the
                // catch below.
                DriverVehicleAssignModel oDV = GenerateDriverVehicle();
                return PartialView("_PartialDriverVehicle", oDV);
            }
            catch
            {
                // The partial says that today's pairs could not be generated.
                return PartialView("_PartialDriverVehicle", null);
            }
        }

        // POST: /DriverVehicle/Sergi
        [HttpPost]
        public ActionResult Sergi()
        {
            return View();
        }
        public async Task<List<DriverVehicle>> GetDriverVehiclesAsync()
        {
            using (HttpClient Client = new HttpClient())
            {
                string uri = WebAddress.DriverVehiclesAddress;
                // GetStringAsync throws on a non-success status, so a failed fetch becomes an
                // exception rather than an empty list.
                string S = await Client.GetStringAsync(uri);
                List<DriverVehicle> vl = JsonConvert.DeserializeObject<List<DriverVehicle>>(S);
                return vl;
            }
        }
        public async Task<List<Vehicle>> GetVehiclesAsync()
        {
            using (HttpClient Client = new HttpClient())
            {
                string uri = WebAddress.VehicleAddress;
                string S = await Client.GetStringAsync(uri);
                List<Vehicle> vl = JsonConvert.DeserializeObject<List<Vehicle>>(S);
                return vl;
            }
        }

        public async Task<List<Employee>> GetEmployeesAsync()
        {
            using (HttpClient Client = new HttpClient())
            {
                string uri = WebAddress.EmployeesAddress;
                string S = await Client.GetStringAsync(uri);
                List<Employee> vl = JsonConvert.DeserializeObject<List<Employee>>(S);
                return vl;
            }
        }
        public DriverVehicleAssignModel GenerateDriverVehicle()
        {
            DriverVehicle oDV = new DriverVehicle();
            string urlpath = WebAddress.DriverVehiclesAddress;

            HttpClient client = new HttpClient();
            // An empty DriverVehicle is posted as JSON to the same address that Index reads, and
            // .Result blocks until the response arrives.
            HttpResponseMessage response = client.PostAsJsonAsync(urlpath, oDV).Result;
            if (response.IsSuccessStatusCode)
            {
                // The body is read only on a success status. Otherwise null is returned, and the
                // partial gets null just as it does in the catch case.
                var result = response.Content.ReadAsAsync<DriverVehicleAssignModel>().Result;

                return result;
            }
            return null;


        }
    }
}
