/*
 * Shows the event log one page at a time to users who hold the list right on this controller's
 * module. Each listing is also recorded as an event of its own, with the viewing user's name.
 */
using System.Web.Mvc;
using PagedList;
using PagedList.Mvc;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.Core.Attributes;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class LogViewerController : TeldazoController
    {
        [ModuleListPermission]
        public ActionResult Index()
        {
            // A permanent redirect, so the bare Index URL always lands on List with its default
            // page of 1.
            return RedirectToActionPermanent("List");
        }

        [ModuleListPermission]
        public ActionResult List(int id = 1)
        {
            // Page numbers below 1, such as 0 or -3, become 1 before the log is paged.
            if (id < 1)
                id = 1;
            ViewBag.CurrentLogItems = EventLogs().ToPagedList(id, SystemSettingsContext.LogViewerItemCountPerPage);
            ViewBag.PagerRenderOptions = new PagedListRenderOptions();
            ViewBag.PagerRenderOptions.ItemSliceAndTotalFormat = Resources.Messages.PagedListItemSliceAndTotalFormat;
            ViewBag.PagerRenderOptions.DisplayItemSliceAndTotal = true;

            LogEvent(LogOperation.Listed, string.Format("User {0}", AuthorizedUser.username));
            return View();
        }
    }
}
