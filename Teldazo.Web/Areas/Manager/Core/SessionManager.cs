/*
 * Stores, reads and drops the logged-on user in the current request's session under one key; all
 * three need HttpContext.Current with session state.
 */
using System.Web;
using Teldazo.Dal;

namespace Teldazo.Web.Areas.Manager.Core
{
    /// <summary>
    /// Keeps the logged-on user in the ASP.NET session.
    /// </summary>
    public static class SessionManager
    {
        private const string UserKey = "TELDAZO_User";

        public static void Authorize(User user)
        {
            HttpContext.Current.Session[UserKey] = user;
        }

        public static User AuthorizedUser()
        {
            // Gives null both when nothing is stored and when the entry is not a User.
            return HttpContext.Current.Session[UserKey] as User;
        }

        public static void Logout()
        {
            // Abandon drops the whole session, not only the user key.
            HttpContext.Current.Session.Abandon();
        }
    }
}
