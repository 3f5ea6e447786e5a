/*
 * Reports, through ICheckFingerPrint, whether the device has fingerprint hardware and whether any
 * fingerprint is enrolled. Both answers come from one FingerprintManagerCompat created from the
 * application context.
 */
using Android.App;
using AndroidX.Core.Hardware.Fingerprint;
using CytaRex.Interfaces;

namespace CytaRex.Droid
{
    public class CheckDeviceHasFingerPrint : ICheckFingerPrint
    {
        private FingerprintManagerCompat fingerprintManager = FingerprintManagerCompat.From(Application.Context);

        public bool IsHardwareDetected()
        {
            if (!fingerprintManager.IsHardwareDetected)
            {
                return false;
            }

            return true;
        }
        public bool HasEnrolledFingerPrint()
        {
            if (fingerprintManager.HasEnrolledFingerprints)
            {
                return true;
            }
            return false;
        }
    }
}
