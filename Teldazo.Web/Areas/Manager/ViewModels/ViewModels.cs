/*
 * Data carriers for the Manager area's screens, with one namespace per screen: access error,
 * dashboard, log-on and menu, then access lists, groups, modules and users. Most hold entities
 * from Teldazo.Dal with flags added for the view.
 */
using System;
using System.Collections.Generic;
using Teldazo.Web.Areas.Manager.Models;

namespace Teldazo.Web.Areas.Manager.ViewModels
{
    public class AccessErrorViewModel
    {
        /// <summary>
        /// The key for this model; code that stores it and code that reads it must use this same
        /// constant.
        /// </summary>
        public const string TempdataParameterName = "AccessError";
        public Exception ErrorException { get; set; }
    }

    public class DashboardViewModel
    {
    }

    public class LogonViewModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }

    public class TeldazoSystemMenuViewModel
    {
        /// <summary>
        /// Get-only and created empty, so the list is never null and callers add items instead of
        /// assigning a list.
        /// </summary>
        public List<TeldazoSystemMenuItem> Menu { get; } = new List<TeldazoSystemMenuItem>();
    }
}

namespace Teldazo.Web.Areas.Manager.ViewModels.Acl
{
    public class AclViewModel
    {
        /// <summary>
        /// Unlike Menu, this list has a setter and starts as null.
        /// </summary>
        public List<AclItem> AclItems { get; set; }
    }

    /// <summary>
    /// One group's four rights on one module, like a ModuleGroupPermissions row but holding the
    /// Group and Module objects in place of their ids.
    /// </summary>
    public class AclItem
    {
        public Teldazo.Dal.Group Group { get; set; }
        public Teldazo.Dal.Module Module { get; set; }
        public bool List { get; set; }
        public bool Read { get; set; }
        public bool Write { get; set; }
        public bool Delete { get; set; }
    }
}

namespace Teldazo.Web.Areas.Manager.ViewModels.Group
{
    public class GroupListViewModel
    {
        public IEnumerable<Teldazo.Dal.Group> Groups { get; set; }
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }

    public class GroupUserAddViewModel
    {
        public Teldazo.Dal.Group Group { get; set; }
        public List<GroupAddUserItem> Users { get; set; }
    }

    /// <summary>
    /// Added marks whether the user is in the group; the tests post Users[n].Added=true to check
    /// one user.
    /// </summary>
    public class GroupAddUserItem
    {
        public Teldazo.Dal.User User { get; set; }
        public bool Added { get; set; }
    }
}

namespace Teldazo.Web.Areas.Manager.ViewModels.Module
{
    public class ModuleListViewModel
    {
        public IEnumerable<Teldazo.Dal.Module> Modules { get; set; }
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }
}

namespace Teldazo.Web.Areas.Manager.ViewModels.User
{
    public class UserListViewModel
    {
        /// <summary>
        /// Get-only and created empty, like the menu list.
        /// </summary>
        public List<UserListItem> Users { get; } = new List<UserListItem>();
        public bool CanWrite { get; set; }
        public bool CanDelete { get; set; }
    }

    public class UserListItem
    {
        public Teldazo.Dal.User User { get; set; }
    }

    public class UserSettingsViewModel
    {
        /// <summary>
        /// Model binding needs this parameterless constructor to build the model from a post.
        /// </summary>
        public UserSettingsViewModel()
        {
        }

        /// <summary>
        /// Copies only the names; Password stays null, and a null user throws
        /// NullReferenceException.
        /// </summary>
        public UserSettingsViewModel(Teldazo.Dal.User user)
        {
            FirstName = user.name;
            LastName = user.last_name;
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
    }
}
