/*
 * Stores users and checks a password by hashing it with the user's stored salt and comparing the
 * result with the stored hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal.Repository
{
	public class TeldazoEFUserRepository : TeldazoEFRepository<User>, IUserRepository
	{
		public IEnumerable<User> Users
		{
			get { return db.Users.ToList(); }
		}

		public User Get(string username)
		{
			// Gives null when no user has that name.
			return db.Users.FirstOrDefault(u => u.username == username);
		}

		public void Update(User user)
		{
			UpdateEntity(user, user.id);
		}

		public bool Validate(string username, string password)
		{
			User user = Get(username);
			// An unknown user name and a wrong password both give false; the hash is computed only
			// when the user exists.
			return user != null && user.password == CreateHashedPassword(user.salt, password);
		}

		// SHA-256 of salt and password as Base64, which holds no ':' for the log-on cookie.
		public string CreateHashedPassword(string salt, string password)
		{
			// The salt goes in front of the password before UTF-8 encoding; the 32-byte digest
			// gives 44 Base64 characters.
			using (var sha = SHA256.Create())
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
		}
	}
}
