/*
 * The kinds of action an audit entry records, each mapped to the LOG_* resource string that names
 * it.
 */
namespace Teldazo.Dal.Interface
{
	public enum LogOperation
	{
		Listed,
		Created,
		Edited,
		Deleted,
		LoggedIn,
		LoggedOut
	}

	public static class LogOperationNames
	{
		/// <summary>
		/// The MetadataMessages LOG_* name that the log viewer shows.
		/// </summary>
		public static string DisplayName(this LogOperation operation)
		{
			switch (operation)
			{
				case LogOperation.Listed: return MetadataMessages.LOG_View;
				case LogOperation.Created: return MetadataMessages.LOG_Create;
				case LogOperation.Edited: return MetadataMessages.LOG_Modify;
				case LogOperation.Deleted: return MetadataMessages.LOG_Delete;
				case LogOperation.LoggedIn: return MetadataMessages.LOG_Login;
				// Every value outside the five cases above, LoggedOut included, gets LOG_Logoff,
				// so a new enum member shows as log off until it gets its own case.
				default: return MetadataMessages.LOG_Logoff;
			}
		}
	}
}
