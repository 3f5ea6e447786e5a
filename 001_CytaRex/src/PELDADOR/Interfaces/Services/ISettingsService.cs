/*
 * Contract for reading the application's AppLanguage setting.
 */
using PELDADOR.Enums;

namespace PELDADOR.Interfaces.Services
{
    public interface ISettingsService
    {
        AppLanguage GetApplicationLanguage();
    }
}
