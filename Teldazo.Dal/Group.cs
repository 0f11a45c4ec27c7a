/*
 * A group of users with an id and a name. RegisterMetadataBuddy attaches the Metadata class's
 * display name and required rule to Group's name through TypeDescriptor, so code that reads
 * attributes that way sees them only after it is called.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Teldazo.Dal
{
	public class Group
	{
		public long id {get;set;}
		public string name {get;set;}

		public static void RegisterMetadataBuddy()
		{
			TypeDescriptor.AddProviderTransparent(new AssociatedMetadataTypeTypeDescriptionProvider(typeof(Group), typeof(Metadata)), typeof(Group));
		}

		class Metadata
		{
			[Display(Name = "DISP_Name", ResourceType = typeof(MetadataMessages))]
			[Required(ErrorMessageResourceName = "ERR_Required", ErrorMessageResourceType = typeof(MetadataMessages))]
			public object name {get;set;}
		}
	}
}
