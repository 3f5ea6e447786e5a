/*
 * Contract that turns a text value into an image returned as a Stream.
 */
using System.IO;

namespace CytaRex
{
    public interface IBuildBarCode
    {
        Stream ImageStreamForAsync(string text);

    }
}
