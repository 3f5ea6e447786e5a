// Stand-in for Xamarin.CommunityToolkit (not served): MediaElement holds what it would play; nothing plays here.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class MediaElement : View
    {
        public string Source { get; set; }

        public Aspect Aspect { get; set; }

        public bool AutoPlay { get; set; }

        public bool IsLooping { get; set; }

        public bool ShowsPlaybackControls { get; set; }

        public double Volume { get; set; }
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init()
        {
        }
    }
}
