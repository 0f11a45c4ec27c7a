/*
 * Four action filters, one each for the delete, list, read and write rights. Each passes a new
 * exception of its own type to TeldazoPermissionAttribute. The base class picks the check from
 * that type and carries the exception to the access-error page when access is denied. Setting
 * byPass lets the check run without blocking the action.
 */
using System.Web.Mvc;
using Teldazo.Web.Areas.Manager.Core.Exceptions;

namespace Teldazo.Web.Areas.Manager.Core.Attributes
{
    public class ModuleDeletePermissionAttribute : TeldazoPermissionAttribute
    {
        public ModuleDeletePermissionAttribute(bool byPass = false)
            : base(byPass, new NoDeletePermissionException())
        {
        }
    }

    public class ModuleListPermissionAttribute : TeldazoPermissionAttribute
    {
        public ModuleListPermissionAttribute(bool byPass = false)
            : base(byPass, new NoListPermissionException())
        {
        }
    }

    public class ModuleReadPermissionAttribute : TeldazoPermissionAttribute
    {
        public ModuleReadPermissionAttribute(bool byPass = false)
            : base(byPass, new NoReadPermissionException())
        {
        }
    }

    public class ModuleWritePermissionAttribute : TeldazoPermissionAttribute
    {
        public ModuleWritePermissionAttribute(bool byPass = false)
            : base(byPass, new NoWritePermissionException())
        {
        }
    }
}
