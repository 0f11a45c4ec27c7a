/*
 * Serves the settings record: each shortcut property goes through Settings, which runs a query for
 * the first row on every read.
 */
using System.Linq;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal.Repository
{
	public class TeldazoEFSystemSettingsRepository : TeldazoEFRepository<SystemSettings>, ISystemSettingsRepository
	{
		public string ApplicationName
		{
			get { return Settings.application_name; }
		}

		public string Theme
		{
			get { return Settings.theme; }
		}

		public int LogViewerItemCountPerPage
		{
			get { return Settings.log_items_per_page; }
		}

		public SystemSettings Settings
		{
			// First throws when the table is empty, so every property here needs at least one row.
			get { return db.SystemSettings.First(); }
		}

		public void Save(SystemSettings settings)
		{
			UpdateEntity(settings, settings.id);
		}
	}
}
