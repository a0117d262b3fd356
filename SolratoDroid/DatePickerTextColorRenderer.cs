/*
 * Registers an Android renderer for the DatePickerTextColor control that, once the native date
 * picker exists, sets its text colour to black.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Solrato;
using Solrato.Droid;
using Android.Graphics;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

[assembly: ExportRenderer(typeof(DatePickerTextColor), typeof(DatePickerTextColorRenderer))]

namespace Solrato.Droid
{
    public class DatePickerTextColorRenderer : DatePickerRenderer
    {
        public DatePickerTextColorRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            // The colour is applied only after the base call and only when a native view is
            // attached.
            if (Control != null)
            {
                Control.SetTextColor(global::Android.Graphics.Color.Black);
            }
        }
    }
}
