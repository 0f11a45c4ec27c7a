using System;
using Teldazo.Web.Resources;
using M = Teldazo.Web.Resources.Messages;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoWritePermissionException : Exception
    {
        public NoWritePermissionException()
            : base(M.NoWritePermissionError)
        {
        }
    }
}
