using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Web.Http;

namespace ObveTro.Areas.Client.Controllers
{
    /// <summary>
    /// Customer sign-in for the shop: an active customer's email and password give its UserId.
    /// </summary>
    public class ValidateController : ApiController
    {
        public WebUser Login([FromBody]object value)
        {
            var user = JsonConvert.DeserializeObject<WebUser>(value.ToString());
            user.UserId = Security.ValidateUser(user.UserName, user.Password);
            return user;
        }
    }
}
