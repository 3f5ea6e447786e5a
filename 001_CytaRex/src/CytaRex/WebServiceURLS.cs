/*
 * Declares an internal class that inherits everything from ServiceUrls and adds no members of its
 * own.
 */
namespace CytaRex
{
    class WebServiceURLS : ServiceUrls
    {
       
    }
}
