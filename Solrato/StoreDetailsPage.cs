/*
 * Shows one store's details: the constructor puts up a spinner and starts PopulateLabels, which
 * fetches the store by name through IAzureDataStore and then builds the whole layout, or shows an
 * error image if nothing comes back. The labels, buttons and coordinates are fields so that
 * Beautify and the button handlers, which run later, can reach them. Beautify needs PopulateLabels
 * to have created them first. The call button turns the phone label into a tel: URI, and the
 * directions button puts the store's coordinates and the device's current position into a maps URL
 * for the platform.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using XLabs.Platform.Services.Geolocation;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Solrato
{
	public class StoreDetailsPage : ContentPage
	{
		Label lblStoreName;
		Label lblAddress;
		Label lblCityStateZip;
		Label lblPhone;
		Label lblDays1;
		Label lblHours1;
		Label lblDays2;
		Label lblHours2;
		Label lblDays3;
		Label lblHours3;
		Grid gridTitle;
		Grid gridHours;
		Button btnCall;
		Button btnDirections;
		StackLayout layout;
		StackLayout layoutHours;
		StackLayout layoutButtons;
		/// <summary>
		/// Copied from the fetched store so GetDestinationAddress can build the maps destination
		/// long after PopulateLabels has returned.
		/// </summary>
		double storeLat;
		double storeLon;

		/// <summary>
		/// StoreName goes unchanged to GetStoreDetails; until PopulateLabels finishes, the spinner
		/// is the page's only content.
		/// </summary>
		public StoreDetailsPage (string StoreName)
		{
			Title = "Store Details";
			BackgroundColor = Color.White;
			Content = new ContentView { Content = new ActivityIndicator {
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					IsRunning = true
				}
			};
			// Fire-and-forget async void: the constructor returns before data arrives; a failed
			// fetch shows the unable-to-connect image.
			PopulateLabels (StoreName);
		}

		async void PopulateLabels (string StoreName)
		{
			// Every label below reads from this result, so a failed fetch or a store that isn't
			// found gives the unable-to-connect image in place of the spinner.
			StoreInfo store;
			try {
				store = await DependencyService.Get<IAzureDataStore> (DependencyFetchTarget.GlobalInstance).GetStoreDetails (StoreName);
			} catch (Exception) {
				store = null;
			}
			if (store == null) {
				Content = new Image { Source = ImageSource.FromFile ("unableToConnect.png") };
				return;
			}
			lblStoreName = new Label { Text = store.Name, HeightRequest = 20 };
			lblAddress = new Label { Text = store.Address, HeightRequest = 20 };
			// C# concatenation treats a null part as empty, so a missing city, state or zip still
			// leaves the ", " and " " separators in the text.
			lblCityStateZip = new Label { Text = store.City + ", " + store.State + " " + store.Zip,HeightRequest = 20 };
			lblPhone = new Label { Text = store.Phone, HeightRequest = 20 };
			lblDays1 = new Label { Text = store.Days1 };
			lblHours1 = new Label { Text = store.Hours1 };
			lblDays2 = new Label { Text = store.Days2};
			lblHours2 = new Label { Text = store.Hours2 };
			lblDays3 = new Label { Text = store.Days3 };
			lblHours3 = new Label { Text = store.Hours3 };
			storeLat = store.Latitude;
			storeLon = store.Longitude;

			layout = new StackLayout { Padding = new Thickness (10, 20, 5, 10) };
			layoutButtons = new StackLayout {
				Padding = new Thickness (10, 30, 10, 10),
				Orientation = StackOrientation.Horizontal,
				Spacing = 10,
				HorizontalOptions = LayoutOptions.Center
			};
			btnCall = new Button { WidthRequest = 140, HeightRequest = 40};
			btnDirections = new Button { WidthRequest = 140, HeightRequest = 40};
			// iOS buttons show images and other platforms show text; Beautify colours the buttons
			// only on Android.
			if (Device.OS == TargetPlatform.iOS) {
				btnCall.Image = "buttonCall.png";
				btnDirections.Image = "buttonDirections.png";
			} else {
				btnCall.Text = "Call Store";
				btnDirections.Text = "Directions";
			}
			btnCall.Clicked += (sender, e) =>
			{
				// CleanPhoneNumber turns the phone label into a tel: URI, which OpenUri hands to
				// the platform dialer.
				Device.OpenUri(new Uri(CleanPhoneNumber()));
			};
			// The current position is awaited on each tap, so a tap can wait up to the 10 second
			// geolocator timeout before maps opens; without a position an alert shows instead.
			btnDirections.Clicked += async (sender, e) =>
			{
				string currentLocation;
				try {
					currentLocation = await GetPossibleCurrentAddress();
				} catch (Exception) {
					await DisplayAlert ("Location Services Required", "Please turn on Location Services to use this feature", "Ok");
					return;
				}
				var destination = "";
				var url = "";
				if (Device.OS == TargetPlatform.iOS) {
					url = "http://maps.apple.com/?daddr=";
				} else {
					url = "http://maps.google.com/?daddr=";
				}
				destination = GetDestinationAddress();
				url += destination;
				url = url + "&saddr=" + currentLocation;
				Device.OpenUri(new Uri(url));
			};

			layoutButtons.Children.Add (btnCall);
			layoutButtons.Children.Add (btnDirections);

			// Row 0 is a fixed 20 units for the store name and three equal star rows follow;
			// column 0 is 80 units wide for the map icon.
			gridTitle = new Grid {
				RowDefinitions = {
					new RowDefinition { Height = new GridLength (20, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength (15, GridUnitType.Star) },
					new RowDefinition { Height = new GridLength (15, GridUnitType.Star) },
					new RowDefinition { Height = new GridLength (15, GridUnitType.Star) },
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength (80, GridUnitType.Absolute) },
					new ColumnDefinition { Width = GridLength.Auto },
				},
			};
			var iconMap = new Image {
				Source = "mapIcon.png",
				HeightRequest = 160,
				WidthRequest = 160
			};
			// The arguments are left, right, top, bottom: the icon spans column 0 across all four
			// rows, and each label fills one row of column 1.
			gridTitle.Children.Add (iconMap, 0, 1, 0, 4);
			gridTitle.Children.Add (lblStoreName, 1, 2, 0, 1);
			gridTitle.Children.Add (lblAddress, 1, 2, 1, 2);
			gridTitle.Children.Add (lblCityStateZip, 1, 2, 2, 3);
			gridTitle.Children.Add (lblPhone, 1, 2, 3, 4);

			// One header row, then three rows that each pair a days label with its hours label,
			// all 20 units tall.
			gridHours = new Grid { 
				RowDefinitions = {
					new RowDefinition { Height = new GridLength (20, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength (20, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength (20, GridUnitType.Absolute) },
					new RowDefinition { Height = new GridLength (20, GridUnitType.Absolute) },
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto },
				}
			};
			gridHours.Children.Add (new Label { Text = "Store Hours:", TextColor = Color.Black, FontAttributes = FontAttributes.Bold }, 0, 1, 0, 1);
			gridHours.Children.Add (lblDays1, 0, 1, 1, 2);
			gridHours.Children.Add (lblHours1, 1, 2, 1, 2);
			gridHours.Children.Add (lblDays2, 0, 1, 2, 3);
			gridHours.Children.Add (lblHours2, 1, 2, 2, 3);
			gridHours.Children.Add (lblDays3, 0, 1, 3, 4);
			gridHours.Children.Add (lblHours3, 1, 2, 3, 4);
			layoutHours = new StackLayout { Padding = 10 };
			layoutHours.Children.Add (gridHours);

			layout.Children.Add (gridTitle);
			layout.Children.Add (layoutButtons);
			layout.Children.Add (layoutHours);

			// Beautify must run only after every label and button above exists, since it sets
			// properties on all of them.
			Beautify ();
			Content = layout;
		}

		void Beautify()
		{
			lblStoreName.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblStoreName.FontAttributes = FontAttributes.Bold;
			lblStoreName.LineBreakMode = LineBreakMode.WordWrap;
			lblStoreName.TextColor = Color.Black;
			lblAddress.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblAddress.TextColor = Color.Black;
			lblCityStateZip.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblCityStateZip.TextColor = Color.Black;
			lblPhone.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblPhone.TextColor = Color.Black;
			lblDays1.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblDays1.TextColor = Color.Black;
			lblHours1.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblHours1.TextColor = Color.Black;
			lblDays2.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblDays2.TextColor = Color.Black;
			lblHours2.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblHours2.TextColor = Color.Black;
			lblDays3.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblDays3.TextColor = Color.Black;
			lblHours3.FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label));
			lblHours3.TextColor = Color.Black;
			// Android buttons carry text, so they take their colours from Repository; the iOS
			// buttons show images and are left as they are.
			if (Device.OS == TargetPlatform.Android) {
				btnCall.BackgroundColor = Repository.SolraToBackgroundButtonColor;
				btnCall.TextColor = Repository.SolraToTextButtonColor;
				btnDirections.BackgroundColor = Repository.SolraToBackgroundButtonColor;
				btnDirections.TextColor = Repository.SolraToTextButtonColor;
			}
		}

		string CleanPhoneNumber()
		{
			// Expects text shaped like "(555) 123-4567": removing the first character gives "555)
			// 123-4567", removing ") " gives "555123-4567", adding a dash gives "555-123-4567",
			// and the prefix gives "tel:555-123-4567"; shorter text makes Remove throw.
			return lblPhone.Text.Remove (0, 1).Remove (3, 2).Insert (3, "-").Insert (0, "tel:");
		}

		async System.Threading.Tasks.Task<string> GetPossibleCurrentAddress()
		{
			var geoLocator = DependencyService.Get<IGeolocator> (DependencyFetchTarget.GlobalInstance);
			// The timeout is 10000 milliseconds; any exception here reaches the Clicked handler,
			// which shows the Location Services alert.
			var currentLocation = await geoLocator.GetPositionAsync (timeout: 10000);
			// The invariant culture keeps a comma decimal separator out of the URL's coordinates.
			return currentLocation.Latitude.ToString (CultureInfo.InvariantCulture) + "," + currentLocation.Longitude.ToString (CultureInfo.InvariantCulture);
		}

		string GetDestinationAddress()
		{
			// Uses the same invariant "lat,lon" format as GetPossibleCurrentAddress, so both ends
			// of the maps URL are written the same way.
			return storeLat.ToString (CultureInfo.InvariantCulture) + "," + storeLon.ToString (CultureInfo.InvariantCulture);
		}
	}
}
