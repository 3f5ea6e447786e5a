/*
 * Contract reporting whether a network connection is available.
 */
namespace PELDADOR.Interfaces.Helpers
{
    public interface INetworkConnectivityHelper
    {
        bool IsNetworkAvailable();
    }
}
