/*
 * Reports network state to shared code as INetworkAvailability through the dependency service.
 * Both availability properties read the active network from the system ConnectivityManager and
 * return true only when one exists and is connected, so they give the same answer. Though typed
 * bool?, they never yield null. The carrier name comes from the TelephonyManager, and both
 * managers are fetched again from the application context on each access.
 */
using Android.Content;
using Android.Provider;

using Android.Telephony;
using Android.Net;
using Solrato;
using Solrato.Droid;

using Xamarin.Forms;
using System.Runtime.CompilerServices;

using Android.Runtime;

[assembly: Xamarin.Forms.Dependency(typeof(NetworkAvailabilityService))]

namespace Solrato.Droid
{
    [Preserve (Conditional = true)]
	public class NetworkAvailabilityService : INetworkAvailability
	{
		public NetworkAvailabilityService ()
		{
		}
        public static TelephonyManager Manager
        {
            get
            {
                return Android.App.Application.Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
            }
        }

        public static ConnectivityManager ConnectivityManager
        {
            get
            {
                return Android.App.Application.Context.GetSystemService(Context.ConnectivityService) as ConnectivityManager;
            }
        }

		public bool? IsCellularNetworkAvailable
		{
			get
			{
				// A null ActiveNetworkInfo means no network is active, which gives false.
				var activeConnection = ConnectivityManager.ActiveNetworkInfo;
				return (activeConnection != null) && (activeConnection.IsConnected);
			}
		}

        public string CellularProvider
        {
            // Returns the operator name reported by the system telephony service.
            get { return Manager.NetworkOperatorName; }
        }


        public bool? IsNetworkAvailable
        {
            get
            {
                NetworkInfo networkInfo = ConnectivityManager.ActiveNetworkInfo;
                return networkInfo != null && networkInfo.IsConnected;
            }
        }
	}
}
