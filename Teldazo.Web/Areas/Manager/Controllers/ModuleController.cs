/*
 * Lists, creates, edits and deletes module records for users who hold the matching right on this
 * controller's module. Each GET action logs a Listed event and shows a view. Each POST action
 * checks ModelState, writes through ModuleContext, logs the change and redirects to Index. When
 * validation fails, it re-renders the form with the posted model.
 */
using System.Web.Mvc;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.ViewModels.Module;
using Teldazo.Web.Areas.Manager.Core.Attributes;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class ModuleController : TeldazoController
    {
        [ModuleListPermission]
        public ActionResult Index()
        {
            // CanDelete and CanWrite are looked up for the current user against the record named
            // "Module", so the list view receives the user's rights on it.
            var model = new ModuleListViewModel
            {
                Modules = ModuleContext.Modules,
                CanDelete = ModuleContext.UserCanDelete(SessionManager.AuthorizedUser(),
                    ModuleContext.Get("Module")),
                CanWrite = ModuleContext.UserCanWrite(SessionManager.AuthorizedUser(),
                    ModuleContext.Get("Module"))
            };
            LogEvent(LogOperation.Listed);
            return View(model);
        }

        [ModuleWritePermission]
        public ActionResult Edit(long id)
        {
            var module = ModuleContext.Get(id);
            LogEvent(LogOperation.Listed, string.Format("Module:{0}", module.title));
            return View(module);
        }

        [HttpPost]
        [ModuleWritePermission]
        public ActionResult Edit(Teldazo.Dal.Module m)
        {
            if (ModelState.IsValid)
            {
                ModuleContext.Update(m);
                LogEvent(LogOperation.Edited, string.Format("Module:{0}", m.title));
                return RedirectToAction("Index");
            }
            return View(m);
        }

        [ModuleWritePermission]
        public ActionResult Create()
        {
            LogEvent(LogOperation.Listed);
            return View();
        }

        [HttpPost]
        [ModuleWritePermission]
        public ActionResult Create(Teldazo.Dal.Module m)
        {
            if (ModelState.IsValid)
            {
                // Add takes the module by ref, so m may be replaced with the stored record before
                // its title is logged.
                ModuleContext.Add(ref m);
                LogEvent(LogOperation.Created, string.Format("Module:{0}", m.title));
                return RedirectToAction("Index");
            }
            return View(m);
        }

        [ModuleDeletePermission]
        public ActionResult Delete(long id)
        {
            var module = ModuleContext.Get(id);
            LogEvent(LogOperation.Listed, string.Format("Module:{0}", module.title));
            return View(module);
        }

        [ModuleDeletePermission]
        [HttpPost]
        public ActionResult Delete(Teldazo.Dal.Module model)
        {
            if (ModelState.IsValid)
            {
                // The title is read for the log before Remove runs, while the record can still be
                // fetched.
                LogEvent(LogOperation.Deleted, string.Format("Module:{0}", ModuleContext.Get(model.id).title));
                ModuleContext.Remove(model.id);
                return RedirectToAction("Index");
            }
            return View(model);
        }
    }
}
