/*
 * Reports the cellular provider name and, as nullable flags, whether any network or a cellular
 * network can be reached; NetworkStatus lists the reachability states as numbered values.
 */
namespace Solrato
{
    public interface INetworkAvailability
    {
        string CellularProvider
        {
            get;
        }

        bool? IsCellularNetworkAvailable
        {

            get;
        }

        bool? IsNetworkAvailable
        {
            get;
        }

    }

    public enum NetworkStatus : int
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaWiFiNetwork = 2,
        ReachableViaUnknownNetwork = 3
    }
}
