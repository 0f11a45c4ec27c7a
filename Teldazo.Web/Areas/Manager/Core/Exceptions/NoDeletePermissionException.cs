/*
 * Marks a missing delete right and carries its localized message to the access-error page.
 */
using System;
using Teldazo.Web.Resources;

namespace Teldazo.Web.Areas.Manager.Core.Exceptions
{
    public class NoDeletePermissionException : Exception
    {
        public NoDeletePermissionException()
            : base(Messages.NoDeletePermissionError)
        {
        }
    }
}
