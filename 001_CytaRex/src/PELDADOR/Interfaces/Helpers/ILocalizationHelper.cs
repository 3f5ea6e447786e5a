/*
 * Contract for looking up a localized string by its key.
 */
using System;

namespace PELDADOR.Interfaces.Helpers
{
    public interface ILocalizationHelper
    {
        String GetString(String key);
    }
}
