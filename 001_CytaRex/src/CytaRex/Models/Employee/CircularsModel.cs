/*
 * Internal model of four strings: t_Serial, t_no, t_date and t_title.
 */
namespace CytaRex.Models.Employee
{
    internal class CircularsModel
    {
        public string t_Serial { get; set; }
        public string t_no { get; set; }
        public string t_date { get; set; }
        public string t_title { get; set; }
    }
}
