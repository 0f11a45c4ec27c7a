using System.Web.Mvc;

namespace Teldazo.Web.Areas.Manager.Core
{
    public class TeldazoViewEngine : RazorViewEngine
    {
        /// <summary>
        /// Each theme is a folder here holding its style.css.
        /// </summary>
        public const string ThemesBasePath = "~/Themes/";
    }
}
