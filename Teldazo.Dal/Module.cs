/*
 * A module of the manager: its title, the controller it maps to, its order and whether it shows on
 * the menu. RegisterMetadataBuddy attaches Metadata's display names, and a required rule on title,
 * to Module through TypeDescriptor.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Teldazo.Dal
{
	public class Module
	{
		public long id {get;set;}
		public string title {get;set;}
		public string controller {get;set;}
		public int order {get;set;}
		public bool show_on_menu {get;set;}

		public static void RegisterMetadataBuddy()
		{
			TypeDescriptor.AddProviderTransparent(new AssociatedMetadataTypeTypeDescriptionProvider(typeof(Module), typeof(Metadata)), typeof(Module));
		}

		/// <summary>
		/// Attributes are matched to Module's properties by name alone, so the object types here do
		/// not matter; controller, order and show_on_menu get display names but no validation.
		/// </summary>
		class Metadata
		{
			[Display(Name = "DISP_Title", ResourceType = typeof(MetadataMessages))]
			[Required(ErrorMessageResourceName = "ERR_Required", ErrorMessageResourceType = typeof(MetadataMessages))]
			public object title {get;set;}
			[Display(Name = "DISP_Controller", ResourceType = typeof(MetadataMessages))]
			public object controller {get;set;}
			[Display(Name = "DISP_Order", ResourceType = typeof(MetadataMessages))]
			public object order {get;set;}
			[Display(Name = "DISP_ShowOnMenu", ResourceType = typeof(MetadataMessages))]
			public object show_on_menu {get;set;}
		}
	}
}
