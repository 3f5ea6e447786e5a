/*
 * Classes shaped like the JSON of a place details reply: PlacesDetail wraps one Result with a
 * status, and Result nests address components, Geometry, photos and types. Member names keep the
 * reply's lowercase and underscore form with no renaming attributes, so a name-based JSON mapping
 * depends on them staying as written.
 */
using System.Collections.Generic;

namespace CytaRex.Models.Public
{
    public class PlacesDetail
    {
        /// <summary>
        /// html_attributions is List&lt;object&gt; here but List&lt;string&gt; in Photo.
        /// </summary>
        public List<object> html_attributions { get; set; }
        public Result result { get; set; }
        public string status { get; set; }
    }
    public class Result
    {
        public List<Address_Components> address_components { get; set; }
        public string adr_address { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string icon { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public List<Photo> photos { get; set; }
        public string place_id { get; set; }
        public string reference { get; set; }
        public string scope { get; set; }
        public List<string> types { get; set; }
        public string url { get; set; }
        public int utc_offset { get; set; }
        public string vicinity { get; set; }
    }

    public class Geometry
    {
        public Location location { get; set; }
        public Viewport viewport { get; set; }
    }

    public class Location
    {
        /// <summary>
        /// Location uses double while Northeast and Southwest use float, which keeps about seven
        /// significant digits, so 24.7135517 stored there reads back close to 24.71355.
        /// </summary>
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Viewport
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Northeast
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class Southwest
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class Address_Components
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }
    public class Photo
    {
        public int height { get; set; }
        public List<string> html_attributions { get; set; }
        public string photo_reference { get; set; }
        public int width { get; set; }
    }
}
