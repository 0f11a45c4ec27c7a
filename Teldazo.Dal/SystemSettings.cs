/*
 * The application's settings row: its name, theme and log viewer page size. The display names and
 * the 3-to-50-character rule on the name sit on the properties themselves, so they need no buddy
 * registration.
 */
using System.ComponentModel.DataAnnotations;

namespace Teldazo.Dal
{
	public class SystemSettings
	{
		public long id {get;set;}
		[Display(Name = "DISP_ApplicationName", ResourceType = typeof(MetadataMessages))]
		[StringLength(50, MinimumLength = 3, ErrorMessageResourceName = "Err_ApplicationNameLength", ErrorMessageResourceType = typeof(MetadataMessages))]
		public string application_name {get;set;}
		[Display(Name = "DISP_Theme", ResourceType = typeof(MetadataMessages))]
		public string theme {get;set;}
		[Display(Name = "DISP_LogViewerItemsPerPage", ResourceType = typeof(MetadataMessages))]
		public int log_items_per_page {get;set;}
	}
}
