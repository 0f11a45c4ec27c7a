/*
 * Shows and saves the site-wide settings. Each folder under the themes path is offered as a theme
 * choice.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.Core.Attributes;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class SystemSettingsController : TeldazoController
    {
        private IEnumerable<SelectListItem> GetThemes()
        {
            var themes = new List<SelectListItem>();
            // Each subdirectory of the mapped themes folder becomes one option whose text and
            // value are both the folder name. For example, a folder Default gives the option
            // Default/Default.
            foreach (var dir in Directory.GetDirectories(Server.MapPath(TeldazoViewEngine.ThemesBasePath)))
            {
                var di = new DirectoryInfo(dir);
                themes.Add(new SelectListItem { Text = di.Name, Value = di.Name });
            }
            return themes;
        }

        [ModuleListPermission]
        [ModuleReadPermission]
        public ActionResult Index()
        {
            ViewBag.Themes = GetThemes();
            return View(SystemSettingsContext.Settings);
        }
        /// <summary>
        /// Each permission attribute runs as its own filter, so a post needs the list, read and
        /// write rights. The first filter that denies redirects, and the action does not run.
        /// </summary>
        [ModuleListPermission]
        [ModuleReadPermission]
        [HttpPost]
        [ModuleWritePermission]
        public ActionResult Index(SystemSettings model)
        {
            if (ModelState.IsValid)
            {
                SystemSettingsContext.Save(model);
            }
            // ViewBag starts empty on the post request, so the theme list is rebuilt whether or
            // not the save ran.
            ViewBag.Themes = GetThemes();
            return View(model);
        }
    }
}
