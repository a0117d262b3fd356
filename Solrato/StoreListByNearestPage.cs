/*
 * Lists the five stores nearest the device: the constructor checks network and location
 * availability and, if both are on, shows a spinner and starts SetInitialContentView. That awaits
 * SortListOfStoresByNearest, which takes one position fix and the full store list, stamps each
 * store with its distance, and keeps the closest five for a ListView whose selections open
 * StoreDetailsPage by store name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using XLabs.Platform.Services.Geolocation;

namespace Solrato
{
	public class StoreListByNearestPage : ContentPage
	{
		ListView listOfStores;
		StackLayout layout;
		/// <summary>
		/// Resolved in field initializers, which run before the constructor body, so the
		/// constructor can query network and geoLocator at once.
		/// </summary>
		IAzureDataStore azureCloud = DependencyService.Get<IAzureDataStore> (DependencyFetchTarget.GlobalInstance);
		IGeolocator geoLocator = DependencyService.Get<IGeolocator> (DependencyFetchTarget.GlobalInstance);
		INetworkAvailability network = DependencyService.Get<INetworkAvailability> (DependencyFetchTarget.GlobalInstance);
		const double METERS_IN_MILE = 1609.344;

		public StoreListByNearestPage()
		{
			if(network.IsCellularNetworkAvailable == true || network.IsNetworkAvailable == true)
			{
				if (geoLocator.IsGeolocationEnabled) {
					Title = "Stores Near Me";
					BackgroundColor = Color.White;
					Content = CallActivityIndicator ();
					SetInitialContentView ();
				} else {
					// In this branch the alert is not awaited and no Content is set.
					DisplayAlert ("Location Services Required", "Please turn on Location Services to use this feature", "Ok");
				}
			} else {
				var logo = new Image { Source = ImageSource.FromFile ("noInternet.png") };
				Content = logo;
			}
		}

		async void SetInitialContentView()
		{
			List<StoreInfo> list;
			try {
				list = await SortListOfStoresByNearest ();
			} catch (Exception) {
				// No fix or no store list: the spinner gives way to the no-internet image.
				Content = new Image { Source = ImageSource.FromFile ("noInternet.png") };
				return;
			}

			listOfStores = new ListView { 
				ItemTemplate = new DataTemplate (typeof(StoreListingCell)),
				HasUnevenRows = true,
				ItemsSource = list
			};
			listOfStores.GroupShortNameBinding = new Binding ("Key");
			// After the push, setting SelectedItem to null fires ItemSelected again; the null
			// check ends that second call, and the same row can then be tapped again.
			listOfStores.ItemSelected += async (sender, events) => {
				if (listOfStores.SelectedItem == null)
					return;
				var m = (StoreInfo)events.SelectedItem;
				await Navigation.PushAsync(new StoreDetailsPage(m.Name));
				listOfStores.SelectedItem = null;
			};
			layout = new StackLayout ();
			layout.Children.Add (listOfStores);
			Content = layout;
		}

		static ContentView CallActivityIndicator ()
		{
			return new ContentView { 
				Content = new ActivityIndicator { 
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					IsRunning = true
				}
			};
		}

		/// <summary>
		/// The position fix comes before the store list; if either one throws,
		/// SetInitialContentView shows the no-internet image.
		/// </summary>
		async Task<List<StoreInfo>> SortListOfStoresByNearest()
		{
			var currentLocation = await geoLocator.GetPositionAsync (timeout: 10000);
			var list = await azureCloud.GetStores ();
			foreach (var store in list) {
				var location = new Position ();
				location.Latitude = store.Latitude;
				location.Longitude = store.Longitude;
				var distance = currentLocation.DistanceFrom (location);
				store.Distance = distance;
				store.DistanceInMiles = MetersToMiles(distance);
			}
			// Ascending by Distance, so the nearest store comes first; a list with fewer than five
			// stores is returned whole.
			return (from store in list
				orderby store.Distance
				select store).Take (5).ToList();
		}

		string MetersToMiles(double meters)
		{
			// Treats the distance as meters and rounds to two places, e.g. 3218.688 / 1609.344
			// gives "2.00 mi".
			return (meters / METERS_IN_MILE).ToString ("0.00") + " mi";
		}
	}
}
