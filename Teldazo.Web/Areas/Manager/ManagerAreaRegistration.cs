/*
 * Registers the Manager area's route, with controllers looked up only in the area's Controllers
 * namespace.
 */
using System.Web.Mvc;

namespace Teldazo.Web.Areas.Manager
{
    public class ManagerAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "Manager"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // For example, /Manager/Group/Edit/5 runs Group's Edit with id 5, and /Manager alone
            // runs Dashboard's Index.
            context.MapRoute("Manager_default", "Manager/{controller}/{action}/{id}",
                new { controller = "Dashboard", action = "Index", id = UrlParameter.Optional },
                new[] { "Teldazo.Web.Areas.Manager.Controllers" });
        }
    }
}
