// Stand-in for Plugin.Geolocator (not served): the phone has no location, so asking for one fails.
using System;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public sealed class CrossGeolocator
    {
        public static CrossGeolocator Current { get; } = new CrossGeolocator();

        public double DesiredAccuracy { get; set; }

        public bool IsGeolocationEnabled => false;

        public Task<Position> GetPositionAsync(TimeSpan timeout) => Task.FromException<Position>(new InvalidOperationException("Location is not available on this phone."));
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
