/*
 * Stores modules and answers permission questions from ModuleGroupPermissions rows. A user holds a
 * right when any of the user's groups does, while a group's right comes from its own row for the
 * module. Each check passes the right as an expression, so the filter and Any together become one
 * database query. SetModuleGroupPermissions keeps a single row per group and module and updates it
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal.Repository
{
	public class TeldazoEFModuleRepository : TeldazoEFRepository<Module>, IModuleRepository
	{
		public IEnumerable<Module> Modules
		{
			get { return db.Modules.ToList(); }
		}

		public Module Get(string controller)
		{
			// Gives null when no module has that controller name, and the first match when several
			// do.
			return db.Modules.FirstOrDefault(m => m.controller == controller);
		}

		public void Update(Module module)
		{
			UpdateEntity(module, module.id);
		}

		// True when any group of the user holds the right on the module.
		private bool UserCan(User user, Module module, Expression<Func<ModuleGroupPermissions, bool>> right)
		{
			if (user == null || module == null)
				return false;
			// This query is not run here; it becomes a subquery of the next statement, so the
			// whole check takes one round trip.
			var groups = db.UserGroups.Where(ug => ug.user_id == user.id).Select(ug => ug.group_id);
			return db.ModuleGroupPermissions.Where(p => p.module_id == module.id && groups.Contains(p.group_id)).Any(right);
		}

		private bool GroupCan(Group group, Module module, Expression<Func<ModuleGroupPermissions, bool>> right)
		{
			// A group with no row for this module has none of the four rights.
			return db.ModuleGroupPermissions.Where(p => p.group_id == group.id && p.module_id == module.id).Any(right);
		}

		public bool UserCanList(User user, Module module) { return UserCan(user, module, p => p.list); }
		public bool UserCanRead(User user, Module module) { return UserCan(user, module, p => p.read); }
		public bool UserCanWrite(User user, Module module) { return UserCan(user, module, p => p.write); }
		public bool UserCanDelete(User user, Module module) { return UserCan(user, module, p => p.delete); }
		public bool GroupCanList(Group group, Module module) { return GroupCan(group, module, p => p.list); }
		public bool GroupCanRead(Group group, Module module) { return GroupCan(group, module, p => p.read); }
		public bool GroupCanWrite(Group group, Module module) { return GroupCan(group, module, p => p.write); }
		public bool GroupCanDelete(Group group, Module module) { return GroupCan(group, module, p => p.delete); }

		public void SetModuleGroupPermissions(Group group, Module module, bool list, bool read, bool write, bool delete)
		{
			// When the pair has no row yet, a new one is added and the assignments below fill it
			// in. For example, the calls (true, true, false, false) and then (true, false, true,
			// false) leave one row with list and write true and read and delete false.
			var row = db.ModuleGroupPermissions.FirstOrDefault(p => p.group_id == group.id && p.module_id == module.id);
			if (row == null)
				row = db.ModuleGroupPermissions.Add(new ModuleGroupPermissions {group_id = group.id, module_id = module.id});
			row.list = list;
			row.read = read;
			row.write = write;
			row.delete = delete;
			db.SaveChanges();
		}
	}
}
