/*
 * Opens the system location-source settings screen for shared code as ISettings, starting that
 * activity from the Forms context.
 */
using Solrato.Droid;
using Solrato;
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(SettingsService))]

namespace Solrato.Droid
{
    public class SettingsService : ISettings
    {
        public SettingsService()
        {
        }
        public void OpenLocationServicesSettings()
        {
            var intent = new Intent(global::Android.Provider.Settings.ActionLocationSourceSettings);

            Forms.Context.StartActivity(intent);
        }
    }

}
