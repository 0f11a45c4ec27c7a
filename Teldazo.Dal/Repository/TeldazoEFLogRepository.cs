/*
 * Appends audit entries stamped with the server's local time and lists them newest first.
 */
using System;
using System.Linq;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal.Repository
{
	public class TeldazoEFLogRepository : TeldazoEFRepository<TeldazoLog>, ILogRepository
	{
		public void Log(User user, LogOperation operation, string controller, string action, string description)
		{
			// A null user is stored with a null user name.
			db.Logs.Add(new TeldazoLog
			{
				user = user == null ? null : user.username,
				operation = operation,
				controller = controller,
				action = action,
				description = description,
				time = DateTime.Now
			});
			db.SaveChanges();
		}

		public IQueryable<TeldazoLog> Logs
		{
			// Sorting by id follows insertion order, even when two entries share a time.
			get { return db.Logs.OrderByDescending(l => l.id); }
		}
	}
}
