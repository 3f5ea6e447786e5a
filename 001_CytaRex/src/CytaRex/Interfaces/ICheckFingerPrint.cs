/*
 * Declares boolean checks for fingerprint hardware presence and enrolled fingerprints.
 */
namespace CytaRex.Interfaces
{
    public interface ICheckFingerPrint
    {
        bool IsHardwareDetected();

        bool HasEnrolledFingerPrint();
    }
}
