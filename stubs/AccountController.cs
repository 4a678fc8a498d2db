// Stand-in for the sign-in of ASP.NET Identity (not served): a user signs in by name, with no password.
using System.Linq;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Security;
using Kodlarim.Models;

namespace Kodlarim.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult Login(string userName)
        {
            var user = new ApplicationDbContext().Users.FirstOrDefault(u => u.UserName == userName);
            if (user == null)
            {
                return Content("<form method=\"post\"><input name=\"userName\" /> <button>Login</button></form>");
            }
            FormsAuthentication.SetAuthCookie(user.Id, false);
            AntiForgery.GetHtml(); // the anti-forgery cookie, which Mono's forms can't share in one request
            return Redirect("/");
        }
    }
}
