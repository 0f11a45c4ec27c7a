/*
 * Marks a missing read right and carries its localized message to the access-error page.
 */
using System;
using Teldazo.Web.Resources;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoReadPermissionException : Exception
    {
        public NoReadPermissionException()
            : base(Messages.NoReadPermissionError)
        {
        }
    }
}
