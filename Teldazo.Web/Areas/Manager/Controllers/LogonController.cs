/*
 * Signs manager users in, either by a posted username and password or by a remember-me cookie, and
 * signs them out. The cookie holds Base64 of "id:token", where the token is an HMAC over the
 * user's id and stored password hash. Reading the cookie back recomputes the token for the stored
 * user and compares the two. Both sign-in paths end in AuthorizeUserAndSetCookie, which starts the
 * session, may set the cookie, logs the event and sends the user to the dashboard.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Teldazo.Dal;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;
using Teldazo.Util;
using Teldazo.Web.Areas.Manager.Core;
using Teldazo.Web.Areas.Manager.ViewModels;

namespace Teldazo.Web.Areas.Manager.Controllers
{
    public class LogonController : TeldazoController
    {
        private const int LockTimeOutSeconds = 300;
        private const int MaxLogonAttempts = 5;
        private const string LogonCookieName = "TELDAZO_LOGIN_DATA";

        private string CreateCookie(User usr)
        {
            return Crypto.Base64Encode(string.Concat(usr.id, ":", CookieToken(usr)));
        }

        // An HMAC of the stored hash under the site's TeldazoCookieKey, so the hash alone can't make
        // a cookie; a new password still ends it.
        private static string CookieToken(User usr)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(WebConfigurationManager.AppSettings["TeldazoCookieKey"])))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(usr.id, ":", usr.password))));
        }

        private User GetUserFromLoginCookie(string cookieData)
        {
            cookieData = Crypto.Base64Decode(cookieData);
            // Base64 output never contains a colon, so a well-formed cookie splits into exactly
            // the id and the token. A missing token or a non-numeric id throws here.
            var parts = cookieData.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            var userId = int.Parse(parts[0]);
            var token = parts[1];
            var user = UserContext.Get(userId);
            // An unknown id or a token that doesn't match gives null.
            if (user != null && CookieToken(user) == token)
                return user;
            return null;
        }

        private ActionResult AuthorizeUserAndSetCookie(string userName, bool addCookie = false)
        {
            var user = UserContext.Get(userName);
            SessionManager.Authorize(user);
            if (addCookie)
                AddCookie(LogonCookieName, CreateCookie(user), 604800);
            LogEvent(LogOperation.LoggedIn, string.Format("Username:{0} logged in", user.username));
            return RedirectToAction("Index", "Dashboard");
        }

        public ActionResult Index()
        {
            // Any failure in finding, decoding or parsing the cookie is swallowed, and the logon
            // form is shown instead.
            try
            {
                var user = GetUserFromLoginCookie(FindCookie(LogonCookieName).ToString());
                if (user != null)
                {
                    return AuthorizeUserAndSetCookie(user.username);
                }
            }
            catch { }
            return View();
        }

        [HttpPost]
        public ActionResult Index(LogonViewModel model)
        {
            if (ModelState.IsValid)
            {
                if (UserContext.Validate(model.Username, model.Password))
                {
                    return AuthorizeUserAndSetCookie(model.Username, model.RememberMe);
                }
                ModelState.AddModelError("InvalidLogin", Resources.Messages.LOGON_ErrorInvalidLogin);
            }
            return View(model);
        }

        public ActionResult Logout()
        {
            // Logged first, while AuthorizedUser still names the signed-in user.
            LogEvent(LogOperation.LoggedOut, string.Format("Username:{0} logged out", AuthorizedUser.username));
            SessionManager.Logout();
            // Clearing the cookie keeps Index from signing the user straight back in.
            ClearCookie(LogonCookieName);
            return RedirectToAction("Index", "Logon");
        }

    }
}
