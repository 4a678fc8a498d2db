/*
 * Empty controller whose actions are all restricted to the Admin role.
 */
using System.Web.Mvc;

namespace Kodlarim.Areas.Panel.Controllers
{
    [Authorize(Roles = "Admin")]
    public class AdminController : Controller
    {
    }
}
