/*
 * Reads and writes groups and the UserGroups rows that link users to them, using the context
 * inherited from TeldazoEFRepository and saving each change at once.
 */
using System.Collections.Generic;
using System.Linq;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal.Repository
{
	public class TeldazoEFGroupRepository : TeldazoEFRepository<Group>, IGroupRepository
	{
		public IEnumerable<Group> Groups
		{
			get { return db.Groups.ToList(); }
		}

		public void Update(Group group)
		{
			UpdateEntity(group, group.id);
		}

		public List<User> UsersInGroup(Group group)
		{
			return db.UserGroups.Where(ug => ug.group_id == group.id).ToList().Select(ug => ug.User).ToList();
		}

		public void AddUserToGroup(Group group, User user)
		{
			// Adding a pair that is already linked returns early, so calling this twice still
			// leaves one row.
			if (db.UserGroups.Any(ug => ug.group_id == group.id && ug.user_id == user.id))
				return;
			db.UserGroups.Add(new UserGroups {group_id = group.id, user_id = user.id});
			db.SaveChanges();
		}

		public void RemoveUserFromGroup(Group group, User user)
		{
			// A pair that is not linked matches nothing, and the call still succeeds.
			db.UserGroups.RemoveRange(db.UserGroups.Where(ug => ug.group_id == group.id && ug.user_id == user.id));
			db.SaveChanges();
		}
	}
}
