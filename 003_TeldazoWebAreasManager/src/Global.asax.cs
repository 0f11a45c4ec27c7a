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
            if (Environment.GetEnvironmentVariable("TELDAZO_DATA") != null)
                AppDomain.CurrentDomain.SetData("DataDirectory", Environment.GetEnvironmentVariable("TELDAZO_DATA"));
            AreaRegistration.RegisterAllAreas();
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new TeldazoViewEngine());
            MetadataConfig.RegisterBuddyClasses();
        }
    }
}
