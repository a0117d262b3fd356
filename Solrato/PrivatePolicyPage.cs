/*
 * Shows a scrollable privacy notice: a logo, then headed sections on email signup and on location
 * use, all built in code. The constructor sets colour and title, then BuildPage creates every
 * control, wires the Close button to pop the modal stack, and sets the finished ScrollView as
 * Content. Only on iOS is the Close button placed in the layout.
 */
using System;
using System.Linq;
using Solrato.HelperClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Solrato
{
    public class PrivatePolicyPage : ContentPage
    {
        /// <summary>
        /// Controls are held as fields so BuildPage and StyleButtonsForAndroid share them; each is
        /// created once during construction.
        /// </summary>
        ScrollView scroller;
        StackLayout layout;
        Image imgLogo;
        Label lblTitle;
        Label lblTitleLocation;
        Label lblBody;
        Label lblTitleEmails;
        Label lblBodyEmails;
        Button btnClose;

        /// <summary>
        /// Heading and body sizes used by all labels, so changing them rescales every section
        /// together.
        /// </summary>
        int intTitleFontSize = 14;
        int intBodyFontSize = 12;

        public PrivatePolicyPage()
        {
            BackgroundColor = Color.White;
            Title = "Privacy Policy";

            BuildPage();

        }

        private void BuildPage()
        {
            // Side padding of 35 frames the text, and CenterAndExpand centres the column across
            // the scroll view's width.
            layout = new StackLayout
            {
                Padding = new Thickness(35, 20, 35, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            imgLogo = new Image
            {
                Source = "SolratoLogo.png"
            };
            lblTitle = new Label 
            {
                Text = "Privacy Policy",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = intTitleFontSize
            };
            lblTitleEmails = new Label
            {
                Text = "Contact Information",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = intTitleFontSize
            };
            lblBodyEmails = new Label 
            {
                Text = "When you 'Sign up for Emails' in the Bargain Hunt app your email and zip code are added to our email list so we can send you notifications and specials.  We do not share your information with anyone.  You may opt out of the Bargain Hunt email list at anytime by using the 'opt out' link located at the bottom of every email.",
                TextColor = Color.Black,
                FontSize = intBodyFontSize
            };
            lblTitleLocation = new Label 
            { 
                Text = "Geo Location", 
                FontSize = intTitleFontSize,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            lblBody = new Label
            {
                Text = "When you access 'Store Locations' the Bargain Hunt app uses your phone’s Location Services (GPS) to determine your current location. This is needed to get a list of the closest Bargain Hunt stores near you. It does not store, collect or share your location with anyone.\n\nIf you do not want this app to use your location for the purposes set forth above you can turn off location services for the app from the settings menu on your mobile phone.",
                TextColor = Color.Black,
                FontSize = intBodyFontSize
            };
            btnClose = new Button { Text = "Close" };
            // PopModalAsync removes the top modal page, so this closes the page only when it was
            // pushed with PushModalAsync.
            btnClose.Clicked += async (sender, e) => {
                await Navigation.PopModalAsync();
            } ;
       
            //Style android Buttons to match logo color scheme
            if (Device.OS == TargetPlatform.Android)
            {
                // Runs after btnClose is created, since it sets that button's colours.
                StyleButtonsForAndroid();
            }


            // Children appear in the order added: logo, page title, the contact section, then the
            // location section.
            layout.Children.Add(imgLogo);
            layout.Children.Add(lblTitle);
            layout.Children.Add(lblTitleEmails);
            layout.Children.Add(lblBodyEmails);
            layout.Children.Add(lblTitleLocation);
            layout.Children.Add(lblBody);

            // The Close button is placed only on iOS; on other platforms the page has no close
            // control of its own.
            if(Device.OS == TargetPlatform.iOS)
            {
             layout.Children.Add(btnClose);
            }

            // The ScrollView lets the long body text scroll; its top padding of 20 adds to the
            // layout's own 20.
            scroller = new ScrollView() 
            { 
                Padding = new Thickness(0, 20, 0, 0),
                Content = layout,
                
            };



            Content = scroller;
        }

        /// <summary>
        /// Gives the Close button white text on the brand green.
        /// </summary>
        private void StyleButtonsForAndroid()
        {
            btnClose.BackgroundColor = LorronoColors.BritishRacingGreen;
            btnClose.TextColor = Color.White;
        }

      
    }
}
