/*
 * XAML markup extension that turns a resource name into an ImageSource loaded from this assembly's
 * embedded resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Solrato
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Source")]
    public class ImageResourceExtension : Xamarin.Forms.Xaml.IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A missing name yields no image rather than an error.
            if (Source == null)
            {
                return null;
            }

            return Xamarin.Forms.ImageSource.FromResource(Source, typeof(ImageResourceExtension).Assembly);
        }
    }
}
