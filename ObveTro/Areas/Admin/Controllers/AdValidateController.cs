/*
 * Checks a login posted as a WebUser against Security.ValidateEmployee and sends the same object
 * back, with UserId and Roles filled in when the check succeeds.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Web.Http;

namespace ObveTro.Areas.Admin.Controllers
{
    public class AdValidateController : ApiController
    {
        public WebUser Login([FromBody]object value)
        {
            var emp = JsonConvert.DeserializeObject<WebUser>(value.ToString());
            var empLogin = Security.ValidateEmployee(emp.UserName, emp.Password);
            // On failure the object is returned as it was posted, with no UserId or Roles set
            // here.
            if (empLogin != null)
            {
                emp.UserId = empLogin.UserId;
                emp.Roles = empLogin.Roles;
            }
            return emp;
        }
    }
}
