/*
 * Subclass that adds no members to ServiceUrls, only another type name.
 */
namespace CytaRex.Helpers.CytaRex
{
    class WebServiceURLS : ServiceUrls
    {
    }
}
