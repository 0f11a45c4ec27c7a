<%@ Application Inherits="Teldazo.Web.MvcApplication" %>
