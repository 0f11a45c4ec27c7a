/*
 * Contract for the settings record and shortcuts to three of its fields.
 */
namespace Teldazo.Dal.Interface
{
	public interface ISystemSettingsRepository
	{
		string ApplicationName {get;}
		string Theme {get;}
		int LogViewerItemCountPerPage {get;}
		SystemSettings Settings {get;}
		void Save(SystemSettings settings);
	}
}
