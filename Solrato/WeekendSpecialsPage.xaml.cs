/*
 * Shows the specials as an HTML page in a WebView whose single image stretches to the page width,
 * or a no-internet image when the network check fails. The network service is looked up through
 * DependencyService when the page object is created, and the constructor sets a loading layout as
 * content before GetDeals picks the final content.
 */
using Xamarin.Forms;

namespace Solrato
{
    public partial class WeekendSpecialsPage : ContentPage
    {
        /// <summary>
        /// Field initializers run before the constructor body, so network is resolved before
        /// ShowSpinner and GetDeals use it.
        /// </summary>
        INetworkAvailability network = Xamarin.Forms.DependencyService.Get<INetworkAvailability>();

        public WeekendSpecialsPage()
        {
            InitializeComponent();

            ShowSpinner();
        }

        private void ShowSpinner()
        {
            var stkLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            var labelLoading = new Label
            {
                Text = "Loading...",
                HorizontalOptions = LayoutOptions.Center,
            };
            var activityIndicator = new ActivityIndicator
            {
                Scale = 1.5,
                IsRunning = true,
            };
            stkLayout.Children.Add(activityIndicator);
            stkLayout.Children.Add(labelLoading);

            Content = stkLayout;

            GetDeals();
        }

        private void GetDeals()
        {
            if (network.IsNetworkAvailable == true)
            {
                HtmlWebViewSource source = new HtmlWebViewSource();

                string data = "";
                // iOS gets a viewport tag that starts the view at a quarter scale and allows pinch
                // zoom up to three times; other platforms get the bare page.
                if (Device.OS == TargetPlatform.iOS)
                {
                    data = "<html lang=\"en-us\">" +
                           "<head>" +
                           "    <meta name=\"viewport\" content=\"width=device-width, initial-scale=0.25, maximum-scale=3.0 user-scalable=1\">" +
                           "</head>" +
                           "<body>" +
                           "    <img src=\"https://specials-storage.example/weekend-specials/specials.jpg\" style=\"border: none; width: 100%;\"/>" +
                           "</body>" +
                           "</html>";
                }
                else
                {
                    data = "<html lang=\"en-us\">" +
                           "<body>" +
                           "    <img src=\"https://specials-storage.example/weekend-specials/specials.jpg\" style=\"border: none; width: 100%;\"/>" +
                           "</body>" +
                           "</html>";
                }

                source.Html = data;

                var webview = new WebView
                {
                    Source = source,
                    AutomationId = "WeekendSpecialWebView",
                };

                // Replacing Content drops whatever view was shown before, including the loading
                // layout.
                Content = webview;
            }
            else //show No Internet image
            {
                // noInternet.png is loaded from the app's bundled files.
                var img = new Image();
                img.Source = ImageSource.FromFile("noInternet.png");

                Content = img;
            }
        }
    }
}
