using System;
using Teldazo.Web.Resources;
using M = Teldazo.Web.Resources.Messages;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoReadPermissionException : Exception
    {
        public NoReadPermissionException()
            : base(M.NoReadPermissionError)
        {
        }
    }
}
