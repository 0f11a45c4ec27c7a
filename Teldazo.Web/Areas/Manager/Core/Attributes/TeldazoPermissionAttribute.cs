/*
 * Before an action runs, checks whether the signed-in user holds one right on the module named
 * after the controller, and redirects to the access-error page when not. The right to check comes
 * from the type of the exception given at construction.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Teldazo.Dal.Repository;
using Teldazo.Web.Areas.Manager.Core.Exceptions;
using Teldazo.Web.Areas.Manager.ViewModels;

namespace Teldazo.Web.Areas.Manager.Core.Attributes
{
    public class TeldazoPermissionAttribute : ActionFilterAttribute
    {
        protected bool ByPass { get; set; }
        protected Exception PermissionException { get; set; }
        public TeldazoPermissionAttribute(bool byPass, Exception ex)
        {
            ByPass = byPass;
            PermissionException = ex;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Strips "Controller" from the class name, so UserController looks up module "User"
            // and LogViewerController looks up "LogViewer".
            string controller = filterContext.Controller.GetType().Name.Replace("Controller", "");
            // A repository is opened for each filter call and disposed when the check ends.
            using (var repository = new TeldazoEFModuleRepository())
            {
                var permitted = false;
                // An exception of none of these four types leaves permitted false.
                if (PermissionException is NoListPermissionException)
                    permitted = repository.UserCanList(SessionManager.AuthorizedUser(), repository.Get(controller));
                else if (PermissionException is NoReadPermissionException)
                    permitted = repository.UserCanRead(SessionManager.AuthorizedUser(), repository.Get(controller));
                else if (PermissionException is NoWritePermissionException)
                    permitted = repository.UserCanWrite(SessionManager.AuthorizedUser(), repository.Get(controller));
                else if (PermissionException is NoDeletePermissionException) 
                    permitted = repository.UserCanDelete(SessionManager.AuthorizedUser(), repository.Get(controller));

                // With ByPass set, the action runs whatever the check returned.
                if (!permitted && !ByPass)
                {
                    var model = new AccessErrorViewModel
                    {
                        ErrorException = PermissionException
                    };
                    var values = new RouteValueDictionary
                    {
                        { "Controller", "AccessError" },
                        { "Action", "Index" }
                    };
                    // The exception travels to the AccessError page through TempData, and setting
                    // Result stops this action from running.
                    filterContext.Controller.TempData[AccessErrorViewModel.TempdataParameterName] = model;
                    filterContext.Result = new RedirectToRouteResult(values);
                    return;
                }
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
