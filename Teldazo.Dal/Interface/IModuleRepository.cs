/*
 * Contract for modules, found by id or by controller name, and for each group's list, read, write
 * and delete rights on them. The UserCan checks answer through the groups the user belongs to, and
 * SetModuleGroupPermissions sets all four rights of one group on one module together.
 */
using System.Collections.Generic;

namespace Teldazo.Dal.Interface
{
	public interface IModuleRepository
	{
		IEnumerable<Module> Modules {get;}
		Module Get(long id);
		Module Get(string controller);
		void Add(ref Module module);
		void Update(Module module);
		void Remove(long id);
		bool UserCanList(User user, Module module);
		bool UserCanRead(User user, Module module);
		bool UserCanWrite(User user, Module module);
		bool UserCanDelete(User user, Module module);
		bool GroupCanList(Group group, Module module);
		bool GroupCanRead(Group group, Module module);
		bool GroupCanWrite(Group group, Module module);
		bool GroupCanDelete(Group group, Module module);
		void SetModuleGroupPermissions(Group group, Module module, bool list, bool read, bool write, bool delete);
	}
}
