/*
 * Shows scrollable terms of use: a logo, an acceptance notice, a pricing disclaimer and a barcode
 * library license credit, with two buttons that open the license and project pages outside the
 * app. The constructor sets colour and title, then BuildPage creates all controls, wires their
 * clicks and sets a ScrollView as Content. A Close button that pops the modal stack is added only
 * on iOS, and on Android the buttons get the brand colours.
 */
using System;
using Solrato.HelperClasses;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solrato
{
    public class TermsOfUsePage : ContentPage
    {
        /// <summary>
        /// Controls are held as fields so BuildPage and StyleAndroidButtons share them; each is
        /// created once during construction.
        /// </summary>
        ScrollView scroller;
        StackLayout layout;
        Button btnReturn;
        Label lblPrices;
        Image imgLogo;
        Label lblZxing;
        Button btnZxing;
        Button btnApache;
        Label lblTitle;
        Label lblBody;
        Label lblZxingTitle;
        Label lblTitleAmdCalc;
       

        /// <summary>
        /// Heading and body sizes used by every label, so changing them rescales all sections
        /// together.
        /// </summary>
        int intTitleFontSize = 14;
        int intBodyFontSize = 12;
        

        public TermsOfUsePage()
        {
            BackgroundColor = Color.White;
            Title = "Terms of Use";

            BuildPage();
        }

        private void BuildPage()
        {
            // Padding is 35 at the sides and 20 top and bottom, and the column asks to be centred
            // on both axes.
            layout = new StackLayout
            {
                Padding = new Thickness(35, 20, 35, 20),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
         
            };
            imgLogo = new Image
            {
                Source = "SolratoLogo.png"

            };
            lblTitle = new Label 
            {
                FontSize =intTitleFontSize,
                Text = "Terms of Use",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            lblBody = new Label() 
            {
                FontSize = intBodyFontSize,
                Text = "By installing the Bargain Hunt Mobile App(the app) you agree to be bound by the following Terms of Use.  If you do not agree with any of the following terms, please uninstall the app.",
                TextColor = Color.Black
            };
			// This heading introduces the pricing disclaimer in lblPrices, which follows it in the
			// layout.
			lblTitleAmdCalc = new Label 
			{ 
				FontSize = intTitleFontSize, 
				FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "Best Bargain Discount Dates"
            };
            btnReturn = new Button
            {
                Text = "Close"
            };
            // PopModalAsync removes the top modal page, so this closes the page only when it was
            // pushed with PushModalAsync.
            btnReturn.Clicked += async (sender, e) => {
                await Navigation.PopModalAsync();
            };

            lblPrices = new Label 
            {
                FontSize = intBodyFontSize,
                Text = "Discount prices calculated by this app may not reflect current in store discounts or promotions. Prices at the register supersede the ones given by this app.",
                TextColor = Color.Black
            };
            lblZxingTitle = new Label 
            { 
                FontSize = intTitleFontSize, 
                Text = "ZXing",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            lblZxing = new Label
            {
                Text = "Portions of the barcode scanning functionality are Copyright 2008 ZXing Authors (all rights reserved) and are licensed under the Apache License, Version 2.0 (the \"License\"). You may not use this file except in compliance with the License. Unless required by applicable law or agreed to in writing, products distributed under the License are distributed on an \"AS IS\" BASIS, WITHOUT WARRANTIES OR CONDITIONS OF ANY KIND, either express or implied. See the License for the specific language governing permissions and limitations under the License",
                FontSize = intBodyFontSize,
                TextColor = Color.Black
            };

            btnApache = new Button { Text = "Apache License Version 2.0" };
            // Device.OpenUri hands the address to the platform, which opens it outside the app
            // while this page stays open.
            btnApache.Clicked += (sender, e) => Device.OpenUri(new Uri("http://www.apache.org/licenses/LICENSE-2.0.html"));
            btnZxing = new Button { Text = "ZXing Project" };
            btnZxing.Clicked += (sender, e) => Device.OpenUri(new Uri("https://github.com/zxing/zxing"));

            //Style android Buttons to match logo color scheme
            if (Device.OS == TargetPlatform.Android)
            {
                // Must run after all three buttons are created, since it sets colours on each of
                // them.
                StyleAndroidButtons();
            }


            // Children appear in the order added: logo, title, acceptance text, the pricing
            // section, the license section and its two link buttons.
            layout.Children.Add(imgLogo);
            layout.Children.Add(lblTitle);
            layout.Children.Add(lblBody);
            layout.Children.Add(lblTitleAmdCalc);
            layout.Children.Add(lblPrices);
            layout.Children.Add(lblZxingTitle);
            layout.Children.Add(lblZxing);
            layout.Children.Add(btnApache);
            layout.Children.Add(btnZxing);

            // The Close button is placed only on iOS; on other platforms the page has no close
            // control of its own.
            if (Device.OS == TargetPlatform.iOS)
            {
              layout.Children.Add(btnReturn);
            }

            // Unlike the privacy page, the scroller adds no padding of its own; the layout's
            // padding spaces the content.
            scroller = new ScrollView()
            {
                Content = layout,
                
             };
            Content = scroller;
        }

        /// <summary>
        /// White text on the brand green for all three buttons, to match the logo's colours.
        /// </summary>
        private void StyleAndroidButtons()
        {
            btnApache.TextColor = Color.White;
            btnReturn.TextColor = Color.White;
            btnZxing.TextColor = Color.White;
            btnApache.BackgroundColor = LorronoColors.BritishRacingGreen;
            btnReturn.BackgroundColor = LorronoColors.BritishRacingGreen;
            btnZxing.BackgroundColor = LorronoColors.BritishRacingGreen;
        }
    }
}
