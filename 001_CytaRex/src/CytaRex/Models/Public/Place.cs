/*
 * Holds one map place: its address, description, place_id, position, icon number and visibility
 * flag. Position, Isvisible and IconNumber raise PropertyChanged only when the new value differs,
 * so bound views refresh on real changes. Address, Description and place_id raise no notification.
 * The three constructors fit different sources of place data and assign through the properties,
 * but no handler can be attached yet at that point.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms.GoogleMaps;

namespace CytaRex.Models.Public
{
    class Place : INotifyPropertyChanged
    {
        public string Address { get; set; }
        public string place_id { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Writing this field directly skips the change notification that Position raises.
        /// </summary>
        internal Position _position;

        public Position Position
        {
            get { return _position; }
            set
            {
                if (!_position.Equals(value))
                {
                    _position = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Position)));
                }
            }
        }
        /// <summary>
        /// Public backing fields: assigning them directly changes state without raising
        /// PropertyChanged.
        /// </summary>
        public int _iconNumber;
        public bool _isvisible;

        public bool Isvisible
        {
            get { return _isvisible; }
            set
            {
                if (_isvisible != value)
                {
                    _isvisible = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Isvisible)));
                }
            }
        }

        public int IconNumber
        {
            get { return _iconNumber; }
            set
            {
                if (_iconNumber != value)
                {
                    _iconNumber = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IconNumber)));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Description and place_id stay null, IconNumber 0 and Isvisible false.
        /// </summary>
        public Place(string address, Position position)
        {
            Address = address;
            Position = position;
        }

        public Place(string address, string description, Position position, int iconNumber, bool visible)
        {
            Address = address;
            Description = description;
            Position = position;
            IconNumber = iconNumber;
            Isvisible = visible;
        }
        /// <summary>
        /// Position stays at its default value, IconNumber 0 and Isvisible false.
        /// </summary>
        public Place(string address, string description, string place_Id)
        {
            Address = address;
            Description = description;
            place_id = place_Id;
        }
    }
}
