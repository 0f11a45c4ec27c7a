/*
 * Shows the access error page, passing the view whatever model an earlier request left in TempData
 * under the view model's parameter name.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.ViewModels;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    public class AccessErrorController : TeldazoController
    {
        public ActionResult Index()
        {
            return View(TempData[AccessErrorViewModel.TempdataParameterName]);
        }        
    }
}
