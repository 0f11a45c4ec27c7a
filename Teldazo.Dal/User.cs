/*
 * A user account that keeps the password hash and its salt side by side. RegisterMetadataBuddy
 * attaches Metadata's display names and validation rules to User through TypeDescriptor.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Teldazo.Dal
{
	public class User
	{
		public long id {get;set;}
		public string username {get;set;}
		/// <summary>
		/// Validate compares this field with CreateHashedPassword of the salt and the typed
		/// password, so log-on succeeds only when it holds that hash.
		/// </summary>
		public string password {get;set;}
		/// <summary>
		/// Put in front of the password before hashing.
		/// </summary>
		public string salt {get;set;}
		public string name {get;set;}
		public string last_name {get;set;}

		public static void RegisterMetadataBuddy()
		{
			TypeDescriptor.AddProviderTransparent(new AssociatedMetadataTypeTypeDescriptionProvider(typeof(User), typeof(Metadata)), typeof(User));
		}

		class Metadata
		{
			[Display(Name = "DISP_Username", ResourceType = typeof(MetadataMessages))]
			[Required(ErrorMessageResourceName = "ERR_Required", ErrorMessageResourceType = typeof(MetadataMessages))]
			public object username {get;set;}
			/// <summary>
			/// These rules check whatever string password holds when the entity is validated; a
			/// stored 44-character hash also passes the 5-to-100 length rule.
			/// </summary>
			[Display(Name = "DISP_Password", ResourceType = typeof(MetadataMessages))]
			[Required(ErrorMessageResourceName = "ERR_Required", ErrorMessageResourceType = typeof(MetadataMessages))]
			[StringLength(100, MinimumLength = 5, ErrorMessageResourceName = "ERR_PasswordLength", ErrorMessageResourceType = typeof(MetadataMessages))]
			[DataType(DataType.Password)]
			public object password {get;set;}
			[Display(Name = "DISP_FirstName", ResourceType = typeof(MetadataMessages))]
			public object name {get;set;}
			[Display(Name = "DISP_LastName", ResourceType = typeof(MetadataMessages))]
			public object last_name {get;set;}
		}
	}
}
