/*
 * Contract for showing an alert with an optional title, button text and callback.
 */
namespace PELDADOR.Interfaces.Helpers
{
    using System;

    public interface IDialogService
    {
        void Alert(string message, string title = null, string okText = "موافق", Action onOk = null);
    }
}
