/*
 * Android storage for one signup flag, kept in the private SharedPreferences file
 * "SolratoPreferences" under the key "BoolUserSignup" and exposed to shared code as ILocalStorage
 * through the Xamarin.Forms dependency service.
 */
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
            var editor = localStorage.Edit();
            editor.PutBoolean("BoolUserSignup", value);
            // Commit writes synchronously, so a read right after this setter sees the new value.
            editor.Commit();
        }
        public bool GetValueForUserSignup()
        {
            var localStorage = Android.App.Application.Context.GetSharedPreferences("SolratoPreferences", FileCreationMode.Private);
            // A flag that was never stored reads as false.
            return localStorage.GetBoolean("BoolUserSignup", false);
        }

    }
}
