/*
 * Marks a missing list right and carries its localized message to the access-error page.
 */
using System;
using Teldazo.Web.Resources;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoListPermissionException : Exception
    {
        public NoListPermissionException()
            : base(Messages.NoListPermissionError)
        {
        }
    }
}
