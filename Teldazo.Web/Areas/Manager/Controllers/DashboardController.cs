/*
 * Shows the manager dashboard to an authorized user by passing the view a newly created
 * DashboardViewModel; the action carries the module list permission attribute.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.Core.Attributes;
using Teldazo.Web.Areas.Manager.ViewModels;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class DashboardController : TeldazoController
    {
        [ModuleListPermission(false)]
        public ActionResult Index()
        {
            return View(new DashboardViewModel());
        }
    }
}
