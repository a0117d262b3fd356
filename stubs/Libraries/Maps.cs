// Stand-in for Xamarin.Forms.Maps, which NuGet does not serve here: a Map view that holds its pins
// and the region it shows, pins that a tap raises, and a geocoder that hands on to the backend
// that the platform's Xamarin.FormsMaps.Init sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }

        public double LatitudeDegrees { get; }

        public double LongitudeDegrees { get; }
    }

    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public class Pin
    {
        public PinType Type { get; set; }

        public Position Position { get; set; }

        public string Label { get; set; }

        public string Address { get; set; }

        public event EventHandler Clicked;

        /// <summary>What the platform calls when the user taps the pin.</summary>
        public void SendTap()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Map : View, IEnumerable<Pin>
    {
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public bool IsShowingUser { get; set; }

        public bool HasZoomEnabled { get; set; }

        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
            OnPropertyChanged(nameof(VisibleRegion));
        }

        public IEnumerator<Pin> GetEnumerator()
        {
            return Pins.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Geocoder
    {
        /// <summary>The platform's geocoding backend; Xamarin.FormsMaps.Init sets it.</summary>
        public static Func<string, Task<IEnumerable<Position>>> GetPositionsForAddressAsyncFunc { get; set; }

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            if (GetPositionsForAddressAsyncFunc == null)
                throw new InvalidOperationException("You must call Xamarin.FormsMaps.Init() prior to using this property.");
            return GetPositionsForAddressAsyncFunc(address);
        }
    }
}
