/*
 * Manages user accounts and the signed-in user's own profile. Passwords are stored as hashes made
 * by UserContext.CreateHashedPassword from a per-user salt. That salt is generated once at
 * creation and reused by every later password change. The profile actions need only a signed-in
 * user, while listing, creating, editing and deleting also need the matching right on the
 * controller's module. Each action logs what it showed or changed.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Teldazo.Util;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.Core.Attributes;
using Teldazo.Web.Areas.Manager.ViewModels.User;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    [UserAuthorized]
    public class UserController : TeldazoController
    {
        public ActionResult Settings()
        {
            var model = new UserSettingsViewModel(AuthorizedUser);
            LogEvent(LogOperation.Listed, "Profile Page");
            return View(model);
        }

        [HttpPost]
        public ActionResult Settings(UserSettingsViewModel model)
        {
            if (ModelState.IsValid)
            {
                // The stored user is reloaded by the session's id, so the edited account is always
                // the signed-in one. Only the names and, when given, the password change.
                User u = UserContext.Get(AuthorizedUser.id);
                u.name = model.FirstName;
                u.last_name = model.LastName;
                if (!string.IsNullOrEmpty(model.Password))
                    u.password = UserContext.CreateHashedPassword(u.salt, model.Password);
                UserContext.Update(u);
                // Authorizes the updated user again so the session carries the new values.
                SessionManager.Authorize(u);
                LogEvent(LogOperation.Edited, "Profile settings");
                return RedirectToAction("Index", "Dashboard");
            }
            return View(model);
        }

        [ModuleListPermission]
        public ActionResult Index()
        {
            var model = new UserListViewModel
            {
                CanWrite = ModuleContext.UserCanWrite(AuthorizedUser, ModuleContext.Get("User")),
                CanDelete = ModuleContext.UserCanDelete(AuthorizedUser, ModuleContext.Get("User"))
            };
            foreach (var user in UserContext.Users)
            {
                model.Users.Add(new UserListItem
                {
                    User = user,
                });
            }
            LogEvent(LogOperation.Listed);
            return View(model);
        }

        [ModuleWritePermission]
        public ActionResult Create()
        {
            LogEvent(LogOperation.Listed);
            return View();
        }

        [ModuleWritePermission]
        [HttpPost]
        public ActionResult Create(User model)
        {
            if (ModelState.IsValid)
            {
                // A fresh salt is made for every new user, and the posted plain password is
                // replaced by its hash before Add.
                model.salt = Crypto.GenerateSalt();
                model.password = UserContext.CreateHashedPassword(model.salt, model.password);
                UserContext.Add(ref model);
                LogEvent(LogOperation.Created, string.Format("Username:{0}", model.username));
                return RedirectToAction("Index");
            }
            return View(model);
        }

        [ModuleWritePermission]
        public ActionResult Edit(long id)
        {
            User user = UserContext.Get(id);
            if (user != null)
            {
                // Blanked so the stored hash is not sent into the edit form.
                user.password = "";
                LogEvent(LogOperation.Listed, string.Format("Username:{0}", user.username));
                return View(user);
            }
            return RedirectToAction("Index", "User");
        }

        [HttpPost]
        [ModuleWritePermission]
        public ActionResult Edit(User model)
        {
            // Dropping the password's validation state lets the form be saved with the field left
            // empty.
            ModelState.Remove("password");
            if (ModelState.IsValid)
            {
                User u = UserContext.Get(model.id);
                // The stored salt overwrites whatever was posted, so a new password is hashed with
                // the same salt as before.
                model.salt = u.salt;
                // An empty password keeps the stored hash; any other value is hashed with the
                // stored salt.
                if (string.IsNullOrEmpty(model.password))
                {
                    model.password = u.password;
                }
                else
                {
                    model.password = UserContext.CreateHashedPassword(model.salt, model.password);
                }
                UserContext.Update(model);
                LogEvent(LogOperation.Edited, string.Format("Username:{0}", model.username));
                if (u.id == AuthorizedUser.id)
                    SessionManager.Authorize(u);
                return RedirectToAction("Index", "User");
            }
            return View(model);
        }

        [ModuleDeletePermission]
        public ActionResult Delete(long id)
        {
            var user = UserContext.Get(id);
            LogEvent(LogOperation.Listed, string.Format("Username:{0}", user.username));
            return View(user);
        }

        [HttpPost]
        [ModuleDeletePermission]
        public ActionResult Delete(User model)
        {
            // The username is fetched for the log before Remove deletes the record.
            LogEvent(LogOperation.Deleted, string.Format("Username:{0}", UserContext.Get(model.id).username));
            UserContext.Remove(model.id);
            return RedirectToAction("Index");
        }
    }
}
