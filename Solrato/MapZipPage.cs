/*
 * Shows the stores fetched from the cloud data store as map pins, each opening a details page when
 * clicked, with the map centred on the user's position and a five-digit zip search that moves it.
 * The constructor shows a fallback image when there is no network or geolocation is off. Otherwise
 * it shows a spinner and starts the async builder, which replaces the spinner with the finished
 * layout or with an error image. The zip entry's text handler gates the Go button, and the
 * appearance handlers keep the geolocator listening only while the page is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using XLabs.Platform.Services.Geolocation;
using StackLayout = Xamarin.Forms.StackLayout;


namespace Solrato
{
	public class MapZipPage : ContentPage
	{
		StackLayout layout;
		Geocoder geoCoder;
		Button btnGo;
		Xamarin.Forms.Maps.Map map;
		IGeolocator geoLocator;

	    private readonly IAzureDataStore _azureCloud = DependencyService.Get<IAzureDataStore>();
	    private readonly INetworkAvailability network = DependencyService.Get<INetworkAvailability>();

		public MapZipPage ()
		{
			Title = "Map of Stores";
			BackgroundColor = Color.White;
            if (network.IsCellularNetworkAvailable == true || network.IsNetworkAvailable == true)
            { 
                if (DependencyService.Get<IGeolocator>().IsGeolocationEnabled)
				{
					Content = new ContentView
					{
						Content = new ActivityIndicator
						{
							VerticalOptions = LayoutOptions.Center,
							HorizontalOptions = LayoutOptions.Center,
							IsRunning = true
						}
					};
                    
					// Not awaited: the constructor returns while stores load, and each exit path
					// of CreateControlsForPage sets Content itself.
					CreateControlsForPage();
				}
                else
				Content = new Image
				{
					Source = ImageSource.FromFile("LocationServicesDisabled.png")
				};
			}
			else
				Content = new Image {Source = ImageSource.FromFile("unableToConnect.png")};
		}

		/// <summary>
		/// Order matters: stores load first, then the map and pins are built, then the user
		/// position is awaited; a failure at either await swaps in an error image and stops.
		/// </summary>
		async void CreateControlsForPage()
		{
		    List<StoreInfo> stores;
		    try
		    {
		        stores = await _azureCloud.GetStores();
		    }
		    catch (Exception)
		    {
		        Content = new Image {Source = ImageSource.FromFile("unableToConnect.png")};
		        return;
		    }

			//load the map before locating the user
			map = new Xamarin.Forms.Maps.Map
			{
				IsShowingUser = true,
				HeightRequest = 100,
				WidthRequest = 960,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			//build the map with the list of stores 
			foreach (var store in stores)
			{
				map.Pins.Add(new Pin()
				{
					Type = PinType.Place,
					Position = new Xamarin.Forms.Maps.Position(store.Latitude,store.Longitude),
					Label = store.Name,
					Address = store.Address + " " + store.City + " " + store.Zip
					
				});
			}

			// Iterating map enumerates its pins; each handler captures its own pin and passes the
			// store name to the details page.
			foreach (var pin in map)
			{
				pin.Clicked += async (sender, e) => 
				{
					await Navigation.PushAsync(new StoreDetailsPage(pin.Label));
				};
			}


			//find user location
			XLabs.Platform.Services.Geolocation.Position currentPosition;
			geoLocator = DependencyService.Get<IGeolocator>();
			if (!geoLocator.IsListening)
			{
				// Listening starts only if it is not already running; the position request below
				// passes 10000 as its timeout.
				geoLocator.StartListening(100, 100);
			}
			try
			{
				currentPosition = await geoLocator.GetPositionAsync(10000);
			}
			catch (Exception)
			{
				Content = new Image {Source = ImageSource.FromFile("LocationServicesDisabled.png")};
				return;
			}
			//move the map to the users location
				map.MoveToRegion(new MapSpan(
					new Xamarin.Forms.Maps.Position(currentPosition.Latitude, currentPosition.Longitude), 1, 1));
				map.HasZoomEnabled = true;

			var currentLocationButton = new Button
			{
				MinimumWidthRequest = 20,
				MinimumHeightRequest = 20,
				Image = "ic_Location.png"
			};
			// Recentres on the position captured when the page was built, not a fresh reading, at
			// a tighter 0.5-degree span.
			currentLocationButton.Clicked += async (sender, e) => 
			{
				map.MoveToRegion(new MapSpan(
					new Xamarin.Forms.Maps.Position(currentPosition.Latitude, currentPosition.Longitude), 0.5, 0.5));
				map.HasZoomEnabled = true;
			};
			//build the text box to search by zip
			Entry txtZipCode = new Entry
			{
				Placeholder = "Zip Code",
				Keyboard = Keyboard.Numeric,
				TextColor = Color.Black
			};
			txtZipCode.TextChanged += OnTextChanged;

			//build the button to search by zip
			btnGo = new Button { Text = "Go", IsEnabled = false };
			btnGo.Clicked += async (sender, e) => {
				txtZipCode.Unfocus();
				geoCoder = new Geocoder();
				// Only the first geocoded position for the zip code is used; a zip code that it
				// cannot find leaves the map where it is.
				var newPosition = await geoCoder.GetPositionsForAddressAsync(txtZipCode.Text);
				if (!newPosition.IsAny())
					return;
				map.MoveToRegion(new MapSpan(
							new Xamarin.Forms.Maps.Position(newPosition.ElementAt(0).Latitude, newPosition.ElementAt(0).Longitude), 0.5, 0.5));
				map.HasZoomEnabled = true;
			};

			//put zipcode entry and search button into a stacklayout
			var stackViewBox = new StackLayout
			{
				Padding = 5,
				Spacing = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Orientation = StackOrientation.Horizontal
			};
			// On other platforms the row holds just the zip entry and the Go button.
			if (Device.OS == TargetPlatform.iOS)
			{
				stackViewBox.Children.Add(currentLocationButton);
			}
			stackViewBox.Children.Add(txtZipCode);
			stackViewBox.Children.Add(btnGo);
			
			//stack both the zipcode entry and the map into one stacklayout
			layout = new StackLayout { };
			layout.Children.Add(stackViewBox);
			layout.Children.Add(map);

			Beautify();
			//Actually load the stacklayout
		    Content = layout;
			
		}

		/// <summary>
		/// Keeps the entry to at most five characters that parse as an integer: a character that
		/// makes the text unparseable is dropped, as is a sixth, so typing '123a' leaves '123'. Go
		/// is enabled only at exactly five characters.
		/// </summary>
		void OnTextChanged(object sender, EventArgs e)
		{
			var me = sender as Entry;
			string txt = me.Text;
			int i;
			if (txt.Length > 0 & !Int32.TryParse(txt, out i))
			{
				txt = txt.Remove(txt.Length-1);
				me.Text = txt;
			}
			if (txt.Length > 5)
			{
				txt = txt.Remove(txt.Length - 1);
				me.Text = txt;
			}
			if (txt.Length == 5)
				btnGo.IsEnabled = true;
			else
				btnGo.IsEnabled = false;
		}

		// Listening stops while the page is hidden and starts again when it shows.
		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (geoLocator != null && !geoLocator.IsListening)
				geoLocator.StartListening(100, 100);
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			geoLocator?.StopListening();
		}

		/// <summary>
		/// Button colors come from Repository, and only on Android; other platforms keep the
		/// default look.
		/// </summary>
		void Beautify()
		{
			if (Device.OS == TargetPlatform.Android)
			{
				btnGo.BackgroundColor = Repository.SolraToBackgroundButtonColor;
				btnGo.TextColor = Repository.SolraToTextButtonColor;
			}
		}

	}
}
