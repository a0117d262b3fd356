/*
 * Replaces the renderer for every Xamarin.Forms WebView, so the native view allows pinch zoom but
 * hides the on-screen zoom buttons.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Solrato;
using Solrato.Droid;
using System.ComponentModel;


[assembly: ExportRenderer(typeof(WebView), typeof(ZoomableWebViewRenderer))]

namespace Solrato.Droid
{
    public class ZoomableWebViewRenderer : WebViewRenderer
    {
        public ZoomableWebViewRenderer()
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These settings are applied again on each property change, before the base handling,
            // and skipped while no native view exists.
            if (Control != null)
            {
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
            }
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
