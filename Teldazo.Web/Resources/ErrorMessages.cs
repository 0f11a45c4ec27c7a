namespace Teldazo.Web.Resources
{
    /// <summary>
    /// Error texts of the area; no caller needs one yet.
    /// </summary>
    public class ErrorMessages
    {
    }
}
