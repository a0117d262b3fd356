/*
 * Implements the XLabs geolocator on Android by reading the GPS provider's last known location. It
 * never requests a new fix, so the timeout and heading arguments change nothing and the returned
 * task is already complete. Every overload forwards to the three-argument GetPositionAsync,
 * passing Timeout.Infinite or CancellationToken.None for what it omits. StartListening and
 * StopListening only set IsListening. The assembly attribute registers the class with
 * DependencyService.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Locations;
using Solrato.Droid;
using Xamarin.Forms;
using XLabs.Platform.Services.Geolocation;

[assembly: Dependency(typeof(GeolocatorService))]

namespace Solrato.Droid
{
    /// <summary>
    /// IGeolocator over LocationManager's GPS provider: every position is the provider's last known
    /// fix, and no fix is a GeolocationException.
    /// </summary>
    public class GeolocatorService : IGeolocator
    {
        /// <summary>
        /// Fetched from the application context on every access. The `as` cast gives null if the
        /// service is not a LocationManager.
        /// </summary>
        static LocationManager Manager
        {
            get { return Android.App.Application.Context.GetSystemService(Context.LocationService) as LocationManager; }
        }

        public double DesiredAccuracy { get; set; } = 100;

        public bool IsListening { get; private set; }

        public bool SupportsHeading
        {
            get { return false; }
        }

        public bool IsGeolocationAvailable
        {
            // Available means the device has a GPS provider. Enabled, below, means that provider
            // is switched on.
            get { return Manager.AllProviders.Contains(LocationManager.GpsProvider); }
        }

        public bool IsGeolocationEnabled
        {
            get { return Manager.IsProviderEnabled(LocationManager.GpsProvider); }
        }

        public event EventHandler<PositionErrorEventArgs> PositionError;

        public event EventHandler<PositionEventArgs> PositionChanged;

        public Task<Position> GetPositionAsync(int timeout)
        {
            return GetPositionAsync(timeout, CancellationToken.None, false);
        }

        public Task<Position> GetPositionAsync(int timeout, bool includeHeading)
        {
            return GetPositionAsync(timeout, CancellationToken.None, includeHeading);
        }

        public Task<Position> GetPositionAsync(CancellationToken cancelToken)
        {
            return GetPositionAsync(Timeout.Infinite, cancelToken, false);
        }

        public Task<Position> GetPositionAsync(CancellationToken cancelToken, bool includeHeading)
        {
            return GetPositionAsync(Timeout.Infinite, cancelToken, includeHeading);
        }

        public Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken)
        {
            return GetPositionAsync(timeout, cancelToken, false);
        }

        public Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken, bool includeHeading)
        {
            // The method is not async, so this cancellation and the GeolocationException below are
            // thrown by the call itself rather than stored in the returned task. The token is
            // checked only once, because nothing here waits.
            cancelToken.ThrowIfCancellationRequested();
            // No age check is made, so the fix may be of any age.
            var fix = Manager.GetLastKnownLocation(LocationManager.GpsProvider);
            if (fix == null)
                throw new GeolocationException(GeolocationError.PositionUnavailable);
            // Only latitude and longitude are copied, and every other Position field keeps its
            // default.
            return Task.FromResult(new Position { Latitude = fix.Latitude, Longitude = fix.Longitude });
        }

        public void StartListening(uint minTime, double minDistance)
        {
            StartListening(minTime, minDistance, false);
        }

        public void StartListening(uint minTime, double minDistance, bool includeHeading)
        {
            IsListening = true;
        }

        public void StopListening()
        {
            IsListening = false;
        }
    }
}
