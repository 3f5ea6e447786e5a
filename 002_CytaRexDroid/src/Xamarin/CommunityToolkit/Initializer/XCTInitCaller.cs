/*
 * Wraps XCT.Init so that Xamarin Community Toolkit initialization can be run through an instance
 * method call.
 */
using Xamarin.CommunityToolkit.Helpers;

namespace Xamarin.CommunityToolkit.Initializer
{
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }
    }
}
