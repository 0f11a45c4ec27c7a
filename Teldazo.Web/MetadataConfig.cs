/*
 * Registers the metadata buddy classes for the Module, Group and User data types.
 */
using System.Web;
using Teldazo.Dal;

namespace Teldazo.Web
{
    public class MetadataConfig
    {
        public static void RegisterBuddyClasses()
        {
            Module.RegisterMetadataBuddy();
            Group.RegisterMetadataBuddy();
            User.RegisterMetadataBuddy();            
        }
    }
}
