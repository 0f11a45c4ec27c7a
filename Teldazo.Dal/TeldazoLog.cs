/*
 * One audit entry; user holds the user name as plain text, not a link to the user row.
 */
using System;
using Teldazo.Dal.Interface;

namespace Teldazo.Dal
{
	public class TeldazoLog
	{
		public long id {get;set;}
		public string user {get;set;}
		public LogOperation operation {get;set;}
		public string controller {get;set;}
		public string action {get;set;}
		public string description {get;set;}
		public DateTime time {get;set;}
	}
}
