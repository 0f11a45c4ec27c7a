/*
 * Marks a missing write right and carries its localized message to the access-error page.
 */
using System;
using Teldazo.Web.Resources;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoWritePermissionException : Exception
    {
        public NoWritePermissionException()
            : base(Messages.NoWritePermissionError)
        {
        }
    }
}
