/*
 * Handles the group pages: listing, creating, editing and deleting groups, and choosing which
 * users belong to a group. Each GET action loads what its view needs and logs a Listed event. Each
 * POST action writes through GroupContext, logs the change and returns to the list, or shows the
 * form again when model validation fails. The list also tells the view whether the current user
 * may write to or delete from the Group module.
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
using Teldazo.Web.Areas.Manager.ViewModels;
using Teldazo.Web.Areas.Manager.ViewModels.Group;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class GroupController : TeldazoController
    {
        [ModuleListPermission(false)]
        public ActionResult Index()
        {
            // CanDelete and CanWrite are worked out for the signed-in user against the module that
            // ModuleContext finds under "Group", and both are passed to the view with the groups.
            GroupListViewModel model = new GroupListViewModel()
            {
                Groups = GroupContext.Groups,
                CanDelete = ModuleContext.UserCanDelete(AuthorizedUser, ModuleContext.Get("Group")),
                CanWrite = ModuleContext.UserCanWrite(AuthorizedUser, ModuleContext.Get("Group"))
            };
            LogEvent(LogOperation.Listed);
            return View(model);
        }

        [ModuleWritePermission(false)]
        public ActionResult Create()
        {
            LogEvent(LogOperation.Listed);
            return View();
        }

        [HttpPost]
        [ModuleWritePermission(false)]
        public ActionResult Create(Group model)
        {
            if (ModelState.IsValid)
            {
                // Add takes the model by ref, so the name logged next is read from the model as
                // Add leaves it.
                GroupContext.Add(ref model);
                LogEvent(LogOperation.Created, "Group:" + model.name);
                return RedirectToAction("Index");
            }
            else
            {
                return View(model);
            }
        }

        [ModuleWritePermission(false)]
        public ActionResult Edit(long id)
        {
            // An unknown id goes back to the list.
            Group g = GroupContext.Get(id);
            if (g == null)
                return RedirectToAction("Index");
            LogEvent(LogOperation.Listed, "Group:" + g.name);
            return View(g);
        }

        [ModuleWritePermission(false)]
        [HttpPost]
        public ActionResult Edit(Group model)
        {
            if (ModelState.IsValid)
            {
                // The posted model goes to Update as it stands, and the log line uses its posted
                // name.
                GroupContext.Update(model);
                LogEvent(LogOperation.Edited, "Group:" + model.name);
                return RedirectToAction("Index");
            }
            else
            {
                return View(model);
            }
        }

        [ModuleDeletePermission(false)]
        public ActionResult Delete(long id)
        {
            // The GET Delete shows a confirmation view for an existing group; an unknown id
            // returns to the list.
            Group g = GroupContext.Get(id);
            if (g == null)
                return RedirectToAction("Index");
            LogEvent(LogOperation.Listed, "Group:" + g.name);
            return View(g);
        }

        [ModuleDeletePermission(false)]
        [HttpPost]
        public ActionResult Delete(Group model)
        {
            if (ModelState.IsValid)
            {
                // The log line reads the group's name before the removal, while Get still finds it.
                LogEvent(LogOperation.Deleted, "Group:" + GroupContext.Get(model.id).name);
                GroupContext.Remove(model.id);
                return RedirectToAction("Index");
            }
            else
            {
                return View(model);
            }
        }

        [ModuleWritePermission(false)]
        [ModuleDeletePermission(false)]
        public ActionResult Users(long id)
        {
            GroupUserAddViewModel model = new GroupUserAddViewModel()
            {
                Group = GroupContext.Get(id)
            };

            // Membership is matched by user id, so each user in UserContext gets one row, and
            // Added is true when the group already contains that user.
            List<User> groupUsers = GroupContext.UsersInGroup(model.Group);

            model.Users = UserContext.Users.Select(usr => new GroupAddUserItem()
            {
                User = usr,
                Added = groupUsers.Any(gu => gu.id == usr.id)
            }).ToList();            
            
            LogEvent(LogOperation.Listed, "Group:" + model.Group.name);
            return View(model);
        }

        [HttpPost]
        [ModuleDeletePermission(false)]
        [ModuleWritePermission(false)]
        public ActionResult Users(GroupUserAddViewModel model)
        {
            // Every posted row is applied, not only the changed ones: checked rows call
            // AddUserToGroup and unchecked rows call RemoveUserFromGroup, each with its own log
            // entry.
            foreach (var u in model.Users)
            {
                // The user and group are fetched again only to put their current names in the log;
                // the membership change itself uses the posted objects.
                User usr = UserContext.Get(u.User.id);
                Group g = GroupContext.Get(model.Group.id);
                if (u.Added)
                {
                    LogEvent(LogOperation.Edited, "User:" + usr.username + " added to Group:" + g.name + " ");
                    GroupContext.AddUserToGroup(model.Group, u.User);
                }
                else
                {
                    LogEvent(LogOperation.Edited, "User:" + usr.username + " removed from Group:" + g.name + " ");
                    GroupContext.RemoveUserFromGroup(model.Group, u.User);
                }
            }
            return RedirectToAction("Index");
        }        
    }
}
