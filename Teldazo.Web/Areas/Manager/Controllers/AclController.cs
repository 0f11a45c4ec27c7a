/*
 * Lets an authorized user see and change one group's list, read, write and delete permissions on
 * every module. The GET GroupAcl builds one row per module from the group's current permissions.
 * The posted form sends those rows back, and each is written through ModuleContext before the user
 * returns to the group list. Every action logs an event through the base controller, and each
 * carries module permission attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.Core.Attributes;
using Teldazo.Web.Areas.Manager.ViewModels.Acl;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class AclController : TeldazoController
    {
        [ModuleListPermission(false)]
        [ModuleReadPermission(false)]
        public ActionResult Index()
        {
            LogEvent(LogOperation.Listed);
            return View();
        }

        [ModuleDeletePermission(false)]
        [ModuleListPermission(false)]
        [ModuleWritePermission(false)]
        public ActionResult GroupAcl(long id)
        {
            // An id with no matching group returns to the group list instead of showing an empty
            // grid.
            Group g = GroupContext.Get(id);
            if(g == null)
                return RedirectToAction("Index", "Group");

            ViewBag.GroupName = g.name;

            var model = new AclViewModel();

            // There is one row per module in ModuleContext.Modules, so the posted rows carry the
            // module as well, and each flag starts from the group's current permission on that
            // module.
            model.AclItems = ModuleContext.Modules.Select(m => new AclItem()
            {
                Group = g,
                Module = m,
                List = ModuleContext.GroupCanList(g, m),
                Read = ModuleContext.GroupCanRead(g, m),
                Write = ModuleContext.GroupCanWrite(g, m),
                Delete = ModuleContext.GroupCanDelete(g, m)
            }).ToList();

            LogEvent(LogOperation.Listed, "Group:" + g.name + " ");
            return View(model);
        }

        [HttpPost]
        [ModuleDeletePermission(false)]
        [ModuleListPermission(false)]
        [ModuleWritePermission(false)]
        public ActionResult GroupAcl(AclViewModel model)
        {
            if (ModelState.IsValid)
            {
                foreach (var item in model.AclItems)
                {
                    // The group is looked up again by the posted id; rows whose group is not found
                    // are skipped without a log entry.
                    Group g = GroupContext.Get(item.Group.id);
                    if (g != null)
                    {
                        string desc = "Group:" + g.name +
                            " Module:" + item.Module.title +
                            " List:" + item.List +
                            " Read:" + item.Read +
                            " Write" + item.Write +
                            " Delete:" + item.Delete ;
                        LogEvent(LogOperation.Edited, desc);
                        // The log entry is written before the permissions are set, so it exists
                        // even if SetModuleGroupPermissions then throws.
                        ModuleContext.SetModuleGroupPermissions(g, item.Module, item.List, item.Read, item.Write, item.Delete);
                    }                   
                }
                return RedirectToAction("Index", "Group");
            }
            else
            {
                // On a validation failure the posted rows are shown again as they were sent.
                return View(model);
            }          
        }          
    }
}
