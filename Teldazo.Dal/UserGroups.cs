/*
 * Join record linking one user to one group through their ids.
 */
namespace Teldazo.Dal
{
	public class UserGroups
	{
		public long id {get;set;}
		public long group_id {get;set;}
		public long user_id {get;set;}
		public virtual Group Group {get;set;}
		public virtual User User {get;set;}
	}
}
