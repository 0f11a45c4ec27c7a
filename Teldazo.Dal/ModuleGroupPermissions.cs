/*
 * One group's four rights on one module, keyed by group_id and module_id.
 */
namespace Teldazo.Dal
{
	public class ModuleGroupPermissions
	{
		public long id {get;set;}
		public long group_id {get;set;}
		public long module_id {get;set;}
		public bool list {get;set;}
		public bool read {get;set;}
		public bool write {get;set;}
		public bool delete {get;set;}
	}
}
