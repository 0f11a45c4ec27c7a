using System.Web.Mvc;
using System.Web.Routing;

namespace Teldazo.Web.Areas.Manager.Core.Attributes
{
    /// <summary>
    /// With no user in the session the request is sent to the log-on page.
    /// </summary>
    public class UserAuthorizedAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (SessionManager.AuthorizedUser() == null)
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "Controller", "Logon" }, { "Action", "Index" } });
        }
    }
}
