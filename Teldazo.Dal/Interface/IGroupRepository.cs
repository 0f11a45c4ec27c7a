/*
 * Contract for groups and their user memberships; Add takes the group by ref, and
 * TeldazoEFGroupRepository fills in its new id.
 */
using System.Collections.Generic;

namespace Teldazo.Dal.Interface
{
	public interface IGroupRepository
	{
		IEnumerable<Group> Groups {get;}
		Group Get(long id);
		void Add(ref Group group);
		void Update(Group group);
		void Remove(long id);
		List<User> UsersInGroup(Group group);
		void AddUserToGroup(Group group, User user);
		void RemoveUserFromGroup(Group group, User user);
	}
}
