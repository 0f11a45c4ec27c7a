/*
 * Contract for writing one audit entry per action and querying the entries.
 */
using System.Linq;

namespace Teldazo.Dal.Interface
{
	public interface ILogRepository
	{
		void Log(User user, LogOperation operation, string controller, string action, string description);
		IQueryable<TeldazoLog> Logs {get;}
	}
}
