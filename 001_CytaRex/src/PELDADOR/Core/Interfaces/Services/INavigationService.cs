/*
 * Contract for moving to app sections identified by AppSection, with no, one or several
 * parameters, and for going back or home; a single argument binds to the object overload rather
 * than params.
 */
using PELDADOR.Enums;

namespace PELDADOR.Core.Interfaces.Services
{
    public interface INavigationService
    {
        void NavigateToSection(AppSection section);

        void NavigateToSection(AppSection section, object parameter);

        void NavigateToSection(AppSection section, params object[] parameters);

        void GoBack();

        void GoHome();
    }
}
