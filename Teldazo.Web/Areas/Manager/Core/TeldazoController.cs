/*
 * Base class for the manager controllers. It gives each controller its own repositories, the
 * signed-in user from SessionManager, event and error logging, and helpers for one shared cookie.
 * The constructor builds the admin menu. Before each result runs, OnResultExecuting marks the
 * current controller's menu entry and puts the application name, theme path, menu and user into
 * ViewBag.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Teldazo.Dal.Interface;
using Teldazo.Dal.Repository;

using Teldazo.Dal;
using Teldazo.Web.Areas.Manager.ViewModels;

namespace Teldazo.Web.Areas.Manager.Core
{
    public class TeldazoController : Controller
    {
        protected IModuleRepository ModuleContext = new TeldazoEFModuleRepository();
        protected IUserRepository UserContext = new TeldazoEFUserRepository();
        protected IGroupRepository GroupContext = new TeldazoEFGroupRepository();
        protected ISystemSettingsRepository SystemSettingsContext = new TeldazoEFSystemSettingsRepository();
        private ILogRepository LogContext = new TeldazoEFLogRepository();       

        private TeldazoSystemMenuViewModel AdminMenu = new TeldazoSystemMenuViewModel();       
              
        /// <summary>
        /// The value is read from SessionManager on every access rather than stored; the
        /// constructor treats null as no signed-in user and builds no menu.
        /// </summary>
        public User AuthorizedUser
        {
            get { return SessionManager.AuthorizedUser(); }
        }       

        public TeldazoController()
        {          
            if (AuthorizedUser != null)
            {
                //build admin menu
                foreach (Module m in ModuleContext.Modules.OrderBy(m => m.order))
                {
                    // A module joins the menu only when show_on_menu is set and the user may list
                    // it, in ascending order.
                    if (m.show_on_menu)
                        if(ModuleContext.UserCanList(AuthorizedUser, m))
                            AdminMenu.Menu.Add(new Models.TeldazoSystemMenuItem() {Title = m.title, ControllerName = m.controller});
                }                        
             }                
        }

        protected override void OnResultExecuting(ResultExecutingContext filterContext)
        {            
            //set controller keyname for use in menu
            string controllerName = this.ControllerContext.Controller.GetType().Name.Replace("Controller", "");

            foreach (var m in AdminMenu.Menu)
            {
                m.Selected = (m.ControllerName == controllerName);
            }
            
            ViewBag.ApplicationName = SystemSettingsContext.ApplicationName;
            ViewBag.ThemePath = TeldazoViewEngine.ThemesBasePath + SystemSettingsContext.Theme + "/";
            ViewBag.AdminMenu = AdminMenu;
            ViewBag.ActiveUser = AuthorizedUser;
                       
            base.OnResultExecuting(filterContext);
        }

        protected void LogError(string errorMessage)
        {            
            string controllerName = this.ControllerContext.Controller.GetType().Name.Replace("Controller", "");
            NLog.LogManager.GetLogger(controllerName).Error(errorMessage);
        }

        protected void LogEvent(LogOperation operation, string description = "")
        {
            string controllerName = this.ControllerContext.Controller.GetType().Name.Replace("Controller", "");
            // The action name comes from route data, so LogEvent needs a routed request and a set
            // ControllerContext.
            string actionName = this.ControllerContext.RouteData.Values["action"].ToString();
            LogContext.Log(AuthorizedUser, operation, controllerName, actionName, description);
        }

        protected IQueryable<TeldazoLog> EventLogs()
        {
            return LogContext.Logs;
        }

        /// <summary>
        /// Every value lives as a subkey of the single "TELDAZO_Cookies" cookie.
        /// </summary>
        protected object FindCookie(string cookieName)
        {
            try
            {
                // A failure while reading is logged and returns null, the same result as a missing
                // cookie or subkey.
                HttpCookie cookie = ControllerContext.HttpContext.Request.Cookies["TELDAZO_Cookies"];
                if(cookie != null)
                    return cookie.Values[cookieName];
                else
                    return null;
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
            }
            return null;
        }

        protected void AddCookie(string cookieName, string cookieData, int secondsToExpire = 604800)
        {            
            try
            {
                // The subkeys the client sent are carried over, so only this one changes.
                HttpCookie cookie = new HttpCookie("TELDAZO_Cookies");
                HttpCookie sent = ControllerContext.HttpContext.Request.Cookies["TELDAZO_Cookies"];
                if (sent != null)
                    cookie.Values.Add(sent.Values);
                // The expiry, 604800 seconds (seven days) by default, applies to the whole cookie,
                // so writing any subkey renews all of them.
                cookie.Expires = DateTime.Now.AddSeconds(secondsToExpire);
                cookie.Values.Set(cookieName, cookieData);
                ControllerContext.HttpContext.Response.Cookies.Add(cookie);           
            }
            catch (Exception e)
            {
                LogError(e.Message);
            }
        }

        protected void ClearCookie(string cookieName)
        {
            // A negative expiry puts the date in the past, which makes the browser drop the
            // cookie; while other subkeys are left, only this one is emptied.
            HttpCookie sent = ControllerContext.HttpContext.Request.Cookies["TELDAZO_Cookies"];
            // For example, if subkeys a and b were sent, clearing a sends a with an empty value
            // and a seven-day expiry; if only a was sent, or no cookie at all, the cookie goes out
            // already expired.
            bool othersLeft = sent != null && sent.Values.AllKeys.Any(k => k != cookieName);
            AddCookie(cookieName, "", othersLeft ? 604800 : -604800);
        }
    }
}
