/*
 * Holds four login strings, UserID, UserPass, UserLogin and Pass, each freely settable.
 */
namespace CytaRex.Models.Common
{
    public class CLoginModel
    {
        public string UserID { get; set; }
        public string UserPass { get; set; }
        public string UserLogin { get; set; }
        public string Pass { get; set; }

    }
}
