using Android.Content;
using Solrato;
using Solrato.Droid;
using System.Net.Http;
using Xamarin.Forms;

[assembly: Dependency(typeof(LocalStorageServices))]

namespace Solrato.Droid
{
    public class LocalStorageServices : ILocalStorage
    {
        public LocalStorageServices()
        {
        }
        public void SetStringForUserSignup(bool value)
        {
             ISharedPreferences localStorage = Android.App.Application.Context.GetSharedPreferences("SolratoPreferences",FileCreationMode.Private);
            var set1 = localStorage.Edit();
            set1.PutBoolean("BoolUserSignup", value);
            // Commit writes synchronously, so a read straight after sees the new value.
            set1.Commit();
        }
        public bool GetValueForUserSignup()
        {
            var localStorage3 = Android.App.Application.Context.GetSharedPreferences("SolratoPreferences", FileCreationMode.Private);
            // Falls back to false when the flag was never written, so a fresh install counts as
            // not signed up.
            var value = (bool)localStorage3.GetBoolean("BoolUserSignup", false);
            return value; 
        }

    }
}
