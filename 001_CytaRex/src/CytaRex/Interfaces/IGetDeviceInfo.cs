/*
 * Declares one method that returns a device identifier as a string.
 */
namespace CytaRex.Interfaces
{
    public interface IGetDeviceInfo
    {
        string GetDeviceID();
    }
}
