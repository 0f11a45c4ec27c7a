/*
 * Contract for users, found by id or username, and for checking passwords against a salted hash.
 */
using System.Collections.Generic;

namespace Teldazo.Dal.Interface
{
	public interface IUserRepository
	{
		IEnumerable<User> Users {get;}
		User Get(long id);
		User Get(string username);
		void Add(ref User user);
		void Update(User user);
		void Remove(long id);
		bool Validate(string username, string password);
		string CreateHashedPassword(string salt, string password);
	}
}
