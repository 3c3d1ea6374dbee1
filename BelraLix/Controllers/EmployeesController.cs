/*
 * Manages employee records held by a remote web service, exchanging JSON over HTTP with the
 * addresses in WebAddress. The GET actions load employees or a single employee, and they fill
 * ViewBag with vehicle categories and security profile options for the forms. The POST actions
 * turn the posted category ids into VehicleCategory objects on the employee's driver, then send
 * the employee to the service. Each call creates its own HttpClient. Reads are awaited, while
 * inserts and updates block on Result. A successful save redirects to Index, and any other outcome
 * shows the form again.
 */
using BelraLix.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace BelraLix.Controllers
{
    /// <summary>
    /// Every action in this controller requires an authenticated user.
    /// </summary>
    [Authorize]
    public class EmployeesController : Controller
    {
        // GET: Employees
        public async Task<ActionResult> Index()
        {
            List<Employee> employeeList = await GetEmployeesAsync();                
            // Sorts by surname and then by name, so employees who share a surname appear in name
            // order.
            employeeList = employeeList.OrderBy(m => m.Surname).ThenBy(m => m.Name).ToList();
            return View(employeeList);
        }

        public async Task<List<Employee>> GetEmployeesAsync()
        {
            using (var httpClient = new HttpClient())
            {
                // GetStringAsync throws when the service returns a non-success status, so callers
                // without a try block let that exception propagate.
                var Response = await httpClient.GetStringAsync(WebAddress.EmployeesAddress);
                return JsonConvert.DeserializeObject<List<Employee>>(Response);
            }
        }

        // GET: Employees/Details/5
        public ActionResult Details(Guid id)
        {
            return View();
        }

        // GET: Employees/Create
        public async Task<ActionResult> Create()
        {
            try
            {
                // If this call fails, the catch renders the form without the category or profile
                // lists.
                List<VehicleCategory> vehicleCategories = await GetVehicleCategoriesAsync();
                ViewBag.vehicleCategory = vehicleCategories;
                ViewBag.Profile = SecurityProfiles.getSecurityProfiles();
                return View();
            }
            catch (Exception ex)
            {
                return View();
            }
        }

        // POST: Employees/Create
        [HttpPost]
        public ActionResult Create(Employee employee, Guid[] VehicleCategories)
        {
            try
            {
                // When validation fails, no request is sent and the form is shown again.
                if (ModelState.IsValid)
                {
                    // VehicleCategories is null when the form posts no values under that name, and
                    // then no categories are attached.
                    if(VehicleCategories != null)
                    {
                        // The bounds are strict, so employees whose profile is exactly Office or
                        // exactly Administrator get no categories even when some were ticked.
                        if(employee.Profile > (int)SecurityProfile.Office && employee.Profile < (int)SecurityProfile.Administrator)
                        {
                            // The posted ids are appended to any list that model binding already
                            // built, and only VehicleCategoryId is set on each new object.
                            if (employee.Driver.VehicleCategories == null)
                                employee.Driver.VehicleCategories = new List<VehicleCategory>();
                            foreach (var item in VehicleCategories)
                                employee.Driver.VehicleCategories.Add( new VehicleCategory()
                                {
                                    VehicleCategoryId = item
                                });
                        }
                    }
                    // Only the status code is checked, and a non-success response adds a form-wide
                    // error.
                    if (InsertNewEmployee(employee).IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat l'empleat.");
                }                
            }
            catch
            {
                // Any exception here renders the form with no model and no ViewBag lists.
                return View();
            }
            return View();
        }

        public async Task<Employee> GetEmployeeByIdAsync(Guid id)
        {
            using (var httpClient = new HttpClient())
            {
                // Builds the address from the collection address, a slash and the id.
                var Response = await httpClient.GetStringAsync(WebAddress.EmployeesAddress + "/" + id);
                return JsonConvert.DeserializeObject<Employee>(Response);
            }
        }

        // GET: Employees/Edit/5
        public async Task<ActionResult> Edit(Guid id)
        {
            try
            {
                Employee employee = await GetEmployeeByIdAsync(id);
                List<VehicleCategory> vehicleCategories = await GetVehicleCategoriesAsync();
                ViewBag.vehicleCategory = vehicleCategories;
                // Unlike Create, this passes the employee's current profile to
                // getSecurityProfiles.
                ViewBag.Profile = SecurityProfiles.getSecurityProfiles(employee.Profile);
                return View(employee);
            }
            catch (Exception ex)
            {
                return View();
            }
        }

        // POST: Employees/Edit/5
        [HttpPost]
        public async Task<ActionResult> Edit(Guid id, Employee employee, Guid[] VehicleCategories)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    if (VehicleCategories != null)
                    {
                        if (employee.Profile > (int)SecurityProfile.Office && employee.Profile < (int)SecurityProfile.Administrator)
                        {
                            if (employee.Driver.VehicleCategories == null)
                                employee.Driver.VehicleCategories = new List<VehicleCategory>();
                            foreach (var item in VehicleCategories)
                                employee.Driver.VehicleCategories.Add(new VehicleCategory()
                                {
                                    VehicleCategoryId = item
                                });
                        }
                    }
                    // The update goes to the address built from employee.EmployeeId in the posted
                    // body, not from the route id.
                    if (UpdateEmployeeById(employee).IsSuccessStatusCode)
                        return RedirectToAction("Index");
                    ModelState.AddModelError("", "El servei no ha desat l'empleat.");
                }
            }
            catch
            {
                // The catch reloads the dropdown data so the form can render, but an exception
                // thrown by this call is not caught.
                List<VehicleCategory> vehicleCategories = await GetVehicleCategoriesAsync();
                ViewBag.vehicleCategory = vehicleCategories;
                ViewBag.Profile = SecurityProfiles.getSecurityProfiles(employee.Profile);
                return View();
            }
            // Reached after invalid input or a rejected update. ViewBag does not carry over
            // between requests, so the lists must be loaded again here.
            List<VehicleCategory> vehicleCategories2 = await GetVehicleCategoriesAsync();
            ViewBag.vehicleCategory = vehicleCategories2;
            ViewBag.Profile = SecurityProfiles.getSecurityProfiles(employee.Profile);
            return View();            
        }

        public async Task<List<VehicleCategory>> GetVehicleCategoriesAsync()
        {
            using (var httpClient = new HttpClient())
            {
                var Response = await httpClient.GetStringAsync(WebAddress.VehicleCategoryAddress);
                return JsonConvert.DeserializeObject<List<VehicleCategory>>(Response);
            }
        }

        public HttpResponseMessage InsertNewEmployee(Employee employee)
        {
            string url = WebAddress.EmployeesAddress;
            HttpClient client = new HttpClient();
            // Result blocks the request thread until the POST completes, and the raw response goes
            // back to the caller.
            return client.PostAsJsonAsync(url, employee).Result;
        }

        public HttpResponseMessage UpdateEmployeeById(Employee employee)
        {
            // For example, an employee whose EmployeeId is g is sent by PUT to EmployeesAddress +
            // "/" + g.
            string url = WebAddress.EmployeesAddress + "/" + employee.EmployeeId.ToString();
            HttpClient client = new HttpClient();
            return client.PutAsJsonAsync(url, employee).Result;
        }
    }
}
