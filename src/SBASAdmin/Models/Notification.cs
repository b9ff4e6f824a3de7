/*
 * Plain data class of four string properties: message, title, sound and date.
 */
namespace SBASAdmin.Models
{
    public class Notification
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string Sound { get; set; }
        public string Date { get; set; }
    }
}
