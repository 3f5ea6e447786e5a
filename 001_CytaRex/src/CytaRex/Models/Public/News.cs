/*
 * News carries title, description, image link, link and added date; NewsDetail carries title,
 * content and added date, with all dates kept as plain strings.
 */
namespace CytaRex.Models.Public
{
    public class News
    {
        public string title { get; set; }
        public string description { get; set; }
        public string imageLink { get; set; }
        public string link { get; set; }
        public string addedDate { get; set; }
    }

    public class NewsDetail
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string Added_Date { get; set; }
    }
}
