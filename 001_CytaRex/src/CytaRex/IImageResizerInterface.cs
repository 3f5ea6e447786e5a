/*
 * Contract that takes image bytes and a target width and height, and returns the resized bytes.
 */
namespace CytaRex
{
    public interface IImageResizerInterface
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
