using BelraLix.Models;
using System.Net.Http;
using System.Web.Mvc;
using System.Web.Security;

namespace BelraLix.Controllers
{
    /// <summary>
    /// Employee sign-in: the back end checks the email and password (AdValidate); a known user gets
    /// the forms authentication cookie and its id in the session.
    /// </summary>
    public class AccountController : Controller
    {
        // GET: Account/Login
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        // POST: Account/Login
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Login(WebUser user, string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            if (!ModelState.IsValid)
                return View(user);
            WebUser validated = ValidateUser(user);
            if (validated == null || validated.UserId == null)
            {
                ModelState.AddModelError("", "Usuari o contrasenya incorrectes.");
                return View(user);
            }
            FormsAuthentication.SetAuthCookie(user.UserName, user.RememberMe);
            Session["userId"] = validated.UserId.Value;
            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Products");
        }

        public WebUser ValidateUser(WebUser user)
        {
            HttpClient client = new HttpClient();
            HttpResponseMessage response = client.PostAsJsonAsync(WebAddress.ValidateAddress, user).Result;
            if (!response.IsSuccessStatusCode)
                return null;
            return response.Content.ReadAsAsync<WebUser>().Result;
        }
    }
}
