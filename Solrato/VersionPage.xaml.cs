using System;
using Xamarin.Forms;
using Solrato.HelperClasses;

namespace Solrato
{
    public partial class VersionPage : ContentPage
    {
        public VersionPage()
        {
            InitializeComponent();

            lblVersion.Text = "Version: 3.2.2";
            // The year comes from the device clock when the page is built.
            lblCopyright.Text = String.Format("© Copyright {0} Example Software Co.", DateTime.Now.Year);

			if (Device.RuntimePlatform == Device.Android)
			{
				StyleButtonsForAndroid();
			}
        }

        void OnClicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://github.com/zxing/zxing"));
        }

		async void OnClickedTerms(object sender, EventArgs e)
		{
            if (Device.RuntimePlatform == Device.Android)
            {
                await Navigation.PushAsync(new TermsOfUsePage());
            }
            else
            {
                await Navigation.PushModalAsync(new TermsOfUsePage());
            }
		}

		async void OnClickedPrivacy(object sender, EventArgs e)
		{
            if (Device.RuntimePlatform == Device.Android)
            {
                await Navigation.PushAsync(new PrivatePolicyPage());
            }
            else
            {
                await Navigation.PushModalAsync(new PrivatePolicyPage());
            }
		}

		private void StyleButtonsForAndroid()
		{
            btnPrivacy.BackgroundColor = LorronoColors.BritishRacingGreen;
            btnPrivacy.TextColor = Color.White;
            btnTerms.BackgroundColor = LorronoColors.BritishRacingGreen;
            btnTerms.TextColor = Color.White;
		}
    }
}
