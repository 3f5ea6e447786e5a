/*
 * Data shapes for an autocomplete response: a status and a list of predictions, each with
 * description, place_id and main_text, plus a Xamarin.Forms Color for its suggestion type.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CytaRex.Models.Public
{
    public class PlacesAutoComplete
    {
        public List<Prediction> predictions { get; set; }
        public string status { get; set; }
    }

    public class Prediction
    {
        public string description { get; set; }
        public string place_id { get; set; }
        public Structured_Formatting structured_formatting { get; set; }
        public Color SuggestionTypeColor { get; set; }
    }

    public class Structured_Formatting
    {
        public string main_text { get; set; }
    }
}
