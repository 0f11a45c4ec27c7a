/*
 * Sets up the application once at start: an optional data directory, the area routes, a single
 * view engine and the buddy metadata registration.
 */
using System;
using System.Web.Mvc;
using Teldazo.Web.Areas.Manager.Core;

namespace Teldazo.Web
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // TELDAZO_DATA, where set, holds the database in place of App_Data.
            string data = Environment.GetEnvironmentVariable("TELDAZO_DATA");
            if (data != null)
                AppDomain.CurrentDomain.SetData("DataDirectory", data);
            AreaRegistration.RegisterAllAreas();
            // Clearing first leaves TeldazoViewEngine as the only engine, so the default Web Forms
            // engine no longer looks for views.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new TeldazoViewEngine());
            MetadataConfig.RegisterBuddyClasses();
        }
    }
}
