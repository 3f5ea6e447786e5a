/*
 * Calls the Google Maps Places autocomplete and place-details endpoints through a new
 * GoogleMapsApiService per call, passing the query or place ID and the key as parameters.
 */
using System.Threading.Tasks;
using CytaRex.Models.Public;

namespace CytaRex.Services.Public
{
    class GoogleMapsPlacesService
    {
        private const string ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        public Task<PlacesAutoComplete> GetAutoCompleteGooglePlaces(string input)
        {
            return new GoogleMapsApiService<PlacesAutoComplete>().GetAsync("/maps/api/place/autocomplete/json", new ApiParameter("input", input), new ApiParameter("key", ApiKey));
        }

        public Task<PlacesDetail> GetPlaceDetail(string placeId)
        {
            return new GoogleMapsApiService<PlacesDetail>().GetAsync("/maps/api/place/details/json", new ApiParameter("place_id", placeId), new ApiParameter("key", ApiKey));
        }
    }
}
