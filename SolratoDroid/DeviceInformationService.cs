/*
 * Reports device and app facts to shared code, read afresh on every get. They come from Android's
 * Build, from the package entry for the app's own package name, and from the application context's
 * display metrics. Screen sizes are in density-independent units, pixels divided by density: 1080
 * pixels at density 3 give 360.
 */
using Android.OS;
using Solrato.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceInformationService))]

namespace Solrato.Droid
{
    /// <summary>
    /// IDeviceInformation over Build, the app's PackageManager entry and the screen's metrics.
    /// </summary>
    public class DeviceInformationService : IDeviceInformation
    {
        static Android.Content.Context Context
        {
            get { return Android.App.Application.Context; }
        }

        public string DeviceId
        {
            get { return Build.Serial; }
        }

        public string PackageName
        {
            get { return Context.PackageName; }
        }

        public string AppVersionName
        {
            // Each get asks the package manager again. Flags 0 requests no extra package details.
            get { return Context.PackageManager.GetPackageInfo(Context.PackageName, 0).VersionName; }
        }

        public string AppVersionCode
        {
            get { return Context.PackageManager.GetPackageInfo(Context.PackageName, 0).VersionCode.ToString(); }
        }

        public double DeviceScreenWidth
        {
            get { return Context.Resources.DisplayMetrics.WidthPixels / Context.Resources.DisplayMetrics.Density; }
        }

        public double DeviceScreenHeight
        {
            get { return Context.Resources.DisplayMetrics.HeightPixels / Context.Resources.DisplayMetrics.Density; }
        }

        public string Model
        {
            get { return Build.Model; }
        }

        public string OSVersion
        {
            get { return Build.VERSION.Release; }
        }

        public string Make
        {
            get { return Build.Manufacturer; }
        }
    }
}
