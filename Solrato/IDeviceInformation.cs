/*
 * Exposes read-only facts about the device and app, such as its id, version strings, screen size,
 * make, model and OS version, for platform code to supply.
 */
using Xamarin.Forms;

namespace Solrato
{
    public interface IDeviceInformation
    {

        string DeviceId { get; }

        string PackageName { get; }

        string AppVersionName { get; }

        string AppVersionCode { get; }

        double DeviceScreenWidth { get; }

        double DeviceScreenHeight { get; }

        string Model { get; }
        string OSVersion { get; }
        string Make { get; }
    
    }
}
