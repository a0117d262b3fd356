using System.Threading;
using System.Threading.Tasks;
using System;
using XLabs.Platform.Services.Geolocation;

namespace Solrato
{
    /// <summary>
    /// Interface IGeolocator
    /// </summary>
    public interface IGeolocator
    {
        /// <summary>
        /// Gets or sets the desired accuracy.
        /// </summary>
        /// <value>The desired accuracy.</value>
        double DesiredAccuracy
        {
            // Desired accuracy of the position fix, in metres for the XLabs geolocator.
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is listening.
        /// </summary>
        /// <value><c>true</c> if this instance is listening; otherwise, <c>false</c>.</value>
        bool IsListening { get; }

        /// <summary>
        /// Gets a value indicating whether [supports heading].
        /// </summary>
        /// <value><c>true</c> if [supports heading]; otherwise, <c>false</c>.</value>
        bool SupportsHeading { get; }

        /// <summary>
        /// Gets a value indicating whether [is geolocation available].
        /// </summary>
        /// <value><c>true</c> if [is geolocation available]; otherwise, <c>false</c>.</value>
        bool IsGeolocationAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether [is geolocation enabled].
        /// </summary>
        /// <value><c>true</c> if [is geolocation enabled]; otherwise, <c>false</c>.</value>
        bool IsGeolocationEnabled { get; }

        /// <summary>
        /// Occurs when [position error].
        /// </summary>
        event EventHandler<PositionErrorEventArgs> PositionError;

        /// <summary>
        /// Occurs when [position changed].
        /// </summary>
        event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref="XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(int timeout);

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref=" XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(int timeout, bool includeHeading);

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref="XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(CancellationToken cancelToken);

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref="XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(CancellationToken cancelToken, bool includeHeading);

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref="XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken);

        /// <summary>
        /// Returns the position asynchronous.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
        /// <returns>Task&lt;Position&gt;.</returns>
        /// <exception cref="XLabs.Platform.Services.Geolocation.GeolocationException">
        /// </exception>
        Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken, bool includeHeading);

        /// <summary>
        /// Starts the listening.
        /// </summary>
        /// <param name="minTime">The minimum time.</param>
        /// <param name="minDistance">The minimum distance.</param>
        void StartListening(uint minTime, double minDistance);

        /// <summary>
        /// Starts the listening.
        /// </summary>
        /// <param name="minTime">The minimum time.</param>
        /// <param name="minDistance">The minimum distance.</param>
        /// <param name="includeHeading">if set to <c>true</c> [include heading].</param>
        void StartListening(uint minTime, double minDistance, bool includeHeading);

        /// <summary>
        /// Stops the listening.
        /// </summary>
        void StopListening();
    }
}
