/*
 * Shows the list of stores grouped by state, with buttons to the nearest-store and map pages above
 * it. The constructor chooses, from network availability, between a running spinner with an
 * asynchronous load and a no-internet image. The load fetches stores from the cloud data store,
 * sorts them by city then state and groups them by state. It then replaces the spinner with the
 * finished layout, and a failed fetch falls back to the no-internet image. Selecting a store opens
 * its details page, and both buttons need location services, offering to open the settings when
 * they are off.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Threading.Tasks;

namespace Solrato
{
    public class StoreListByStatePage : ContentPage
    {
        ListView listOfStores;
        StackLayout layout;
        /// <summary>
        /// Services are resolved by field initializers, which run before the constructor body, so
        /// they are ready for the network check there.
        /// </summary>
        IAzureDataStore azureCloud = DependencyService.Get<IAzureDataStore>();
        INetworkAvailability network = DependencyService.Get<INetworkAvailability>();
        IGeolocator geolocator = DependencyService.Get<IGeolocator>();
        ISettings settingsPage = DependencyService.Get<ISettings>();

        public StoreListByStatePage()
        {

            // Either cellular or general network availability is enough to try loading.
            if ((network.IsCellularNetworkAvailable == true) || (network.IsNetworkAvailable == true))
            {
                this.Title = "Stores by State";
                this.BackgroundColor = Color.White;
                Content = CallActivityIndicator();
                // Not awaited, so the constructor returns at once and the list is swapped in
                // later, or the no-internet image when loading fails.
                SetInitialContentView();
            }
            else
            {
                var noInternet = new Image
                {
                    Source = "noInternet.png"
                };

                Content = noInternet;
            }
        }

        /// <summary>
        /// async void, so the constructor cannot await it; the catch around the fetch is what turns
        /// a failed load into the no-internet image.
        /// </summary>
        async void SetInitialContentView()
        {
            List<Grouping<string, StoreInfo>> storesSortedByState;
            try
            {
                storesSortedByState = await SortListOfStoresByState();
            }
            catch (Exception)
            {
                Content = new Image { Source = "noInternet.png" };
                return;
            }

            //ListView of stores grouped by state 
            this.listOfStores = new ListView
            {
                IsGroupingEnabled = true,
                GroupHeaderTemplate = new DataTemplate(typeof(StoreListingByStateHeaderCell)),
                ItemTemplate = new DataTemplate(typeof(StoreListingByStateDetailCell)),
                HasUnevenRows = true,
                ItemsSource = storesSortedByState
            };
            // The group short name, used for the list's index on platforms that show one, is bound
            // to each group's Key, which is the state passed when the group was built.
            listOfStores.GroupShortNameBinding = new Binding("Key");
            listOfStores.ItemSelected += async (sender, events) =>
            {
                // Setting SelectedItem to null below raises ItemSelected again; this return
                // ignores that second event.
                if (listOfStores.SelectedItem == null) return;

                var storeTitle = events.SelectedItem as StoreInfo;

                await Navigation.PushAsync(new StoreDetailsPage(storeTitle.Name));
                // Clearing the selection lets the same store be tapped again later.
                listOfStores.SelectedItem = null;

            };

            //Layout for ListView of stores and buttons above
            var layoutTop = new StackLayout
            {
                Spacing = 10,
                Padding = 10,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };

            //Layout for buttons 
            var layoutButtons = new StackLayout
            {
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            var gpsRequired = new Label
            {
                Text = "These options require Locations Services(GPS) to be turned on",
                TextColor = Color.Black
            };

            //Opens nearest stores page buttons
            var nearestStoreButton = new Button
            {
                Text = "Nearest",
                TextColor = Color.White,
                BackgroundColor = Solrato.HelperClasses.LorronoColors.BritishRacingGreen,
                HeightRequest = 40,
                WidthRequest = 90
            };
            nearestStoreButton.Clicked += async (sender, e) =>
            {

                // Pushes the nearest-stores page only when geolocation is enabled; otherwise the
                // alert's Ok button returns true and opens the location settings, while Cancel
                // does nothing.
                if(geolocator.IsGeolocationEnabled)
                     await Navigation.PushAsync(new StoreListByNearestPage());
                else
                {
                    if(await DisplayAlert("Location Services Required", "Please turn Location Services(GPS) on to use this feature", "Ok", "Cancel"))
                        settingsPage.OpenLocationServicesSettings();
                }
            };


            //Opens map view of stores displayed on a Pin Map
            var openMapButton = new Button
            {
                Text = "Map",
                TextColor = Color.White,
                BackgroundColor = Solrato.HelperClasses.LorronoColors.BritishRacingGreen,
                HeightRequest = 40,
                WidthRequest = 90,
            };
            openMapButton.Clicked += async (sender, e) =>
            {
                // Same location-services check as the Nearest button, leading to the map page
                // instead.
                if (geolocator.IsGeolocationEnabled)
                    await Navigation.PushAsync(new MapZipPage());
                else
                {
                    if (await DisplayAlert("Location Services Required", "Please turn Location Services(GPS) on to use this feature", "Ok", "Cancel"))
                        settingsPage.OpenLocationServicesSettings();
                }
            };

            layoutButtons.Children.Add(nearestStoreButton);
            layoutButtons.Children.Add(openMapButton);
            layoutTop.Children.Add(gpsRequired);
            layoutTop.Children.Add(layoutButtons);

            // The top block of label and buttons sits above the list in a vertical stack;
            // assigning it to Content below replaces the spinner.
            this.layout = new StackLayout();
            layout.Children.Add(layoutTop);
            layout.Children.Add(listOfStores);

            this.Content = layout;

        }

        //Return Content View
        private static ContentView CallActivityIndicator()
        {
            // A running indicator centered in a ContentView, shown while the stores load.
            return new ContentView
            {
                Content = new ActivityIndicator
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    IsRunning = true
                }
            };

        }

        //Sort the list of stores by State, then by City
        private async Task<List<Grouping<string, StoreInfo>>> SortListOfStoresByState()
        {

            // The inner query orders by city and the outer by state. Because in-memory LINQ
            // ordering is stable, cities stay in order within each state, and group by then emits
            // states in that sorted order. Example: Dallas TX, Boise ID, Austin TX becomes Austin
            // TX, Boise ID, Dallas TX, then Boise ID, Austin TX, Dallas TX, giving groups ID
            // [Boise] and TX [Austin, Dallas].
            return (from s in (from s in await azureCloud.GetStores()
                               orderby s.City
                               select s)
                    orderby s.State
                    group s by s.State into storesGrouped
                    select new Grouping<string, StoreInfo>(storesGrouped.Key, storesGrouped)).ToList();
        }

    }
}
