// Stand-in for the Android API (Mono.Android) that SolratoDroid calls. Each part follows the
// stand-in phone's state (PhoneState): network, GPS, shared preferences, the app's manifest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Build
    {
        public static readonly string Manufacturer = "StandIn";
        public static readonly string Model = "Phone 1";
        /// <summary>
        /// Fixed strings in this stub. On a device these Build fields come from the system image.
        /// </summary>
        public static readonly string Serial = "STANDIN0001";

        public static class VERSION
        {
            public static readonly string Release = "7.1.1";
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly string name;

        Color(string name)
        {
            this.name = name;
        }

        public static Color Black => new Color("Black");

        public override string ToString() => name;
    }
}

namespace Android.Views
{
    public class View
    {
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public Android.Graphics.Color? TextColor { get; private set; }

        public void SetTextColor(Android.Graphics.Color color)
        {
            TextColor = color;
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings
    {
        public bool BuiltInZoomControls { get; set; }

        public bool DisplayZoomControls { get; set; } = true;
    }

    public class WebView : Android.Views.View
    {
        public WebSettings Settings { get; } = new WebSettings();
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Net
{
    public class NetworkInfo
    {
        public bool IsConnected => PhoneState.NetworkOn;
    }

    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => PhoneState.NetworkOn ? new NetworkInfo() : null;
    }
}

namespace Android.Telephony
{
    public class TelephonyManager
    {
        public string NetworkOperatorName => PhoneState.NetworkOn ? "StandIn Mobile" : "";
    }
}

namespace Android.Locations
{
    public class Location
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class LocationManager
    {
        public const string GpsProvider = "gps";

        /// <summary>
        /// Always just the GPS provider in this stub. A real LocationManager can also list others,
        /// such as network and passive.
        /// </summary>
        public IList<string> AllProviders => new List<string> { GpsProvider };

        /// <summary>
        /// Enabled here only while the phone has a fix. On Android, being enabled is a location
        /// setting, independent of whether a fix exists.
        /// </summary>
        public bool IsProviderEnabled(string provider) => provider == GpsProvider && PhoneState.Fix != null;

        public Location GetLastKnownLocation(string provider)
        {
            var fix = IsProviderEnabled(provider) ? PhoneState.Fix : null;
            return fix == null ? null : new Location { Latitude = fix.Value.Latitude, Longitude = fix.Value.Longitude };
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels => (int)(PhoneState.ScreenWidth * Density);

        public int HeightPixels => (int)(PhoneState.ScreenHeight * Density);

        public float Density => PhoneState.Density;
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Content.PM
{
    public class PackageInfo
    {
        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    /// <summary>Reads the installed app's package from its AndroidManifest.xml.</summary>
    public class PackageManager
    {
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = Manifest.Load();
            // An unknown package throws InvalidOperationException in this stub, where Android
            // throws PackageManager.NameNotFoundException. The flags argument is ignored.
            if (manifest.Package != packageName)
                throw new InvalidOperationException("Package not found: " + packageName);
            return new PackageInfo { VersionName = manifest.VersionName, VersionCode = manifest.VersionCode };
        }
    }

    class Manifest
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public string Package, VersionName;
        public int VersionCode;

        public static Manifest Load()
        {
            var root = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;
            return new Manifest
            {
                Package = (string)root.Attribute("package"),
                VersionName = (string)root.Attribute(AndroidNs + "versionName"),
                VersionCode = (int)root.Attribute(AndroidNs + "versionCode"),
            };
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    public class Intent
    {
        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        bool Commit();
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }

    /// <summary>Preferences are kept in memory, by file name, for as long as the phone runs.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, object> values;
        readonly Dictionary<string, object> pending = new Dictionary<string, object>();

        public SharedPreferences(Dictionary<string, object> values)
        {
            this.values = values;
        }

        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? (bool)v : defValue;

        public ISharedPreferencesEditor Edit() => new SharedPreferences(values);

        public ISharedPreferencesEditor PutBoolean(string key, bool value)
        {
            pending[key] = value;
            return this;
        }

        /// <summary>
        /// Always returns true here. Android's commit writes to storage and returns false when that
        /// fails.
        /// </summary>
        public bool Commit()
        {
            foreach (var pair in pending)
                values[pair.Key] = pair.Value;
            return true;
        }
    }

    public class Context
    {
        public const string LocationService = "location";
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";

        public string PackageName => Manifest.Load().Package;

        public PackageManager PackageManager { get; } = new PackageManager();

        public Resources Resources { get; } = new Resources();

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case TelephonyService: return new Android.Telephony.TelephonyManager();
                case LocationService: return new Android.Locations.LocationManager();
                default: return null;
            }
        }

        /// <summary>
        /// Preferences live in memory here and PhoneState.Reset wipes them. Android keeps them in a
        /// file across launches.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            if (!PhoneState.Preferences.TryGetValue(name, out var values))
                PhoneState.Preferences[name] = values = new Dictionary<string, object>();
            return new SharedPreferences(values);
        }

        /// <summary>Another app (settings, dialer) would take over the screen: the phone reports it.</summary>
        public void StartActivity(Intent intent)
        {
            Phone.Current.Print("START " + intent.Action);
        }

        public void StartActivity(Type activityType)
        {
            Phone.Current.Start(activityType);
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Application : Context
    {
        /// <summary>
        /// Phone.Start sets this to the started activity in this stub. In Xamarin.Android it is the
        /// application context, not an activity.
        /// </summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }
}
