/*
 * Registers the Panel area's route, so Panel/{controller}/{action}/{id} URLs default to Index and
 * resolve only to controllers in the Panel controllers namespace.
 */
using System.Web.Mvc;

namespace Kodlarim.Areas.Panel
{
	public class PanelAreaRegistration : AreaRegistration
	{
		public override string AreaName
		{
			get
			{
				return "Panel";
			}
		}
		public override void RegisterArea(AreaRegistrationContext context)
		{
			context.MapRoute(
				"Panel_default",
				"Panel/{controller}/{action}/{id}",
				  new { action = "Index", id = UrlParameter.Optional }, new[] { "Kodlarim.Areas.Panel.Controllers" }
			);
		}
	}
}
