// Stand-in for XLabs.Platform's geolocation types (XLabs.Platform.Services.Geolocation), which
// NuGet does not serve here: the position, its events and errors, and the great-circle distance.
using System;

namespace XLabs.Platform.Services.Geolocation
{
    public class Position
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; private set; }
    }

    public enum GeolocationError
    {
        PositionUnavailable,
        Unauthorized
    }

    public class PositionErrorEventArgs : EventArgs
    {
        public PositionErrorEventArgs(GeolocationError error)
        {
            Error = error;
        }

        public GeolocationError Error { get; private set; }
    }

    public class GeolocationException : Exception
    {
        public GeolocationException(GeolocationError error)
            : base("A geolocation error occured: " + error)
        {
            Error = error;
        }

        public GeolocationError Error { get; private set; }
    }

    public static class PositionExtensions
    {
        const double EarthRadiusInMeters = 6371000;

        /// <summary>Great-circle (haversine) distance between two positions, in metres.</summary>
        public static double DistanceFrom(this Position position, Position other)
        {
            double lat1 = ToRadians(position.Latitude), lat2 = ToRadians(other.Latitude);
            double dLat = lat2 - lat1, dLon = ToRadians(other.Longitude - position.Longitude);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                       + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * EarthRadiusInMeters * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
