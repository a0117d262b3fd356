/*
 * Launcher activity with the splash theme that starts MainActivity as soon as it is created.
 * NoHistory keeps it out of the back stack, so Back does not return to it.
 */
using Android.App;
using Android.OS;   

namespace Solrato.Droid
{
    [Activity(Label = "Bargain Hunt", 
        MainLauncher = true, 
        NoHistory = true
        , Theme = "@style/Theme.Splash"
        )]

    public class SplashScreen : Android.App.Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            StartActivity(typeof(MainActivity));
        }
    }
}
