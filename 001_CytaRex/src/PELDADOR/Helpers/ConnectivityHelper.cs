/*
 * Implements INetworkConnectivityHelper; IsNetworkAvailable returns true unconditionally and never
 * probes the network.
 */
using PELDADOR.Interfaces.Helpers;
using Xamarin.Forms;

namespace PELDADOR.Helpers
{
    public class ConnectivityHelper : INetworkConnectivityHelper
    {
        public bool IsNetworkAvailable()
        {
			return true;
		} 
    }
}
