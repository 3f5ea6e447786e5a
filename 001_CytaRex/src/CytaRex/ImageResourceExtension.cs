/*
 * Empty subclass exposing the same markup extension under the CytaRex namespace.
 */
namespace CytaRex
{
    public class ImageResourceExtension : Helpers.ImageResourceExtension
    {
    }
}
