/*
 * Reports a caught exception to App Center Crashes and lets the caller carry on.
 */
using System;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.Services.Common
{
    public static class ExceptionHandler
    {
        public static void ExcCatch(Exception exception)
        {
            Crashes.TrackError(exception);
        }
    }
}
