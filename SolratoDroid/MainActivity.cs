using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Solrato.Droid
{
    /// <summary>
    /// The Forms activity that SplashScreen starts: sets up Forms and its maps, then loads the app.
    /// </summary>
    [Activity(Label = "Bargain Hunt", Theme = "@style/Theme.Splash")]
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            Xamarin.FormsMaps.Init(this, bundle);

            LoadApplication(new App());
        }
    }
}
