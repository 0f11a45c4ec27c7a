/*
 * One menu entry: its title, controller name and a Selected flag.
 */
namespace Teldazo.Web.Areas.Manager.Models
{
    public class TeldazoSystemMenuItem
    {
        public string Title { get; set; }
        public string ControllerName { get; set; }
        public bool Selected { get; set; }
    }
}
