/*
 * Internal model pairing a template's ID and title with two bool flags.
 */
namespace CytaRex.Models.Common
{
    class NotificationSettings
    {
        public int TemplateId { get; set; }
        public string TemplateTitle { get; set; }
        public bool UserBlockStatus { get; set; }
        public bool IsToggledUserBlockStatus { get; set; }
    }
}
