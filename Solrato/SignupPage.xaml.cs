/*
 * Collects an email address, its confirmation and a five-digit zip code, checks them one after
 * another and sends them to the cloud data store. The submit handler resolves its storage, data
 * store and network services on every click and stops at the first failed check with an alert.
 * Only after a successful save does it record the signup locally and leave the page. A
 * text-changed handler keeps the zip field to at most five digits while typing, which is why the
 * submit check only tests length.
 */
using Xamarin.Forms;
using System;
using System.Text.RegularExpressions;

namespace Solrato
{
    public partial class SignupPage : ContentPage
    {

        public SignupPage()
        {
            // Must run first: it creates the named entries, button and activity indicator that the
            // following lines use.
            InitializeComponent();


            // On Android only, the three entries get black text; other platforms keep their
            // default color.
            if (Device.OS == TargetPlatform.Android)
            {
                txtEmail.TextColor = Color.Black;
                txtZipcode.TextColor = Color.Black;
                txtConfirmEmail.TextColor = Color.Black;
            }

            txtZipcode.TextChanged += OnTextChanged;

            // Checks run in a fixed order: email present, email well formed, email matches
            // confirmation, zip present, zip exactly five characters, network up. The first that
            // fails shows its own alert and ends the click with nothing saved.
            btnSubmit.Clicked += async (sender, e) =>
            {

                ILocalStorage localStorage = DependencyService.Get<ILocalStorage>();
                IAzureDataStore azureCloud = DependencyService.Get<IAzureDataStore>();
                INetworkAvailability network = DependencyService.Get<INetworkAvailability>();

                if (!string.IsNullOrEmpty(txtEmail.Text))
                {
                    if (IsEmailAddress(txtEmail.Text))
                    {
                        if (txtEmail.Text == txtConfirmEmail.Text)
                        {
                            if (!string.IsNullOrEmpty(txtZipcode.Text))
                            {
                                if (txtZipcode.Text.Length == 5)
                                {
                                    // Only IsNetworkAvailable is checked here; cellular
                                    // availability is not consulted on this page.
                                    if (network.IsNetworkAvailable == true)
                                    {
                                        var customer = new Customer
                                        {
                                            Email = txtEmail.Text,
                                            ZipCode = txtZipcode.Text
                                        };

                                        letsRock.IsRunning = true;

                                        // If the save fails, the spinner stops, an alert shows and
                                        // the user is not marked as signed up.
                                        try
                                        {
                                            await azureCloud.SaveEmailAndZipCode(customer);
                                        }
                                        catch (Exception)
                                        {
                                            letsRock.IsRunning = false;
                                            await DisplayAlert("Something went wrong", "We couldn't send your information, please try again later", "Ok");
                                            return;
                                        }

                                        // The thank-you alert is awaited before the spinner stops,
                                        // so it keeps spinning until the user dismisses the alert;
                                        // the signup flag is set only on this success path.
                                        await DisplayAlert("Thank you!", "Your information has been received", "Ok");
                                        letsRock.IsRunning = false;
                                        localStorage.SetStringForUserSignup(true);
                                        txtEmail.Text = "";
                                        txtZipcode.Text = "";
                                        // Pops this page off the navigation stack, returning to
                                        // the page that pushed it.
                                        await Navigation.PopAsync();
                                    }
                                    else
                                    {
                                        await DisplayAlert("Couldn't connect to the internet", "You don't seem to have internet connection at the moment, please try again later", "Ok");
                                    }
                                }
                                else
                                {
                                    await DisplayAlert("Invalid Zip Code", "Please try again", "Ok");
                                }
                            }
                            else
                            {
                                await DisplayAlert("Zip Code Required", "We need your zip code to let you know what's happening near you", "Ok");
                            }
                        }
                        else
                        {
                            await DisplayAlert("Email do not match", "The email addresses entered do not match.", "Ok");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Invalid Email Address", "Please try again", "Ok");
                    }

                }
                else
                {
                    await DisplayAlert("Email Address Required", "We need your email address to send you info on our new deals!", "Ok");
                }

            };
        }

        /// <summary>
        /// Trims the zip entry while typing, and setting entry.Text raises TextChanged again, so
        /// the handler reruns on its own result. Example: typing 'a' after '123' gives '123a',
        /// which fails int.TryParse, so the last character is cut to leave '123'. Typing a sixth
        /// digit into '12345' parses, but the length rule cuts '123456' back to '12345'.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            var entry = sender as Entry;
            var text = entry.Text;
            int parsedInt;
            if (text.Length > 0 && !int.TryParse(text, out parsedInt))
            {
                text = text.Remove(text.Length - 1);
                entry.Text = text;
            }
            // Uses the text as possibly already trimmed by the check above.
            if (text.Length > 5)
            {
                text = text.Remove(text.Length - 1);
                entry.Text = text;
            }
        }

        /// <summary>
        /// Returns true for null or empty input as well as for a match; the submit handler rejects
        /// empty email before calling this, so only non-empty text reaches the pattern.
        /// </summary>
        private static bool IsEmailAddress(string value)
        {
            return string.IsNullOrEmpty(value) || EmailAddress.IsMatch(value);
        }

        /// <summary>
        /// Static, so the pattern is built once and shared by every instance; ^ and $ make the
        /// whole string match, and IgnoreCase lets the letter classes also accept upper case.
        /// </summary>
        private static readonly Regex EmailAddress = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
@"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

    }
}
