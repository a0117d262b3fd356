/*
 * Builds the menu page: a logo image, a ListView of MenuItemData entries drawn with
 * HomePageMenuItemCells, and a footer image stacked with no spacing. The ListView is exposed so
 * MainPage can react to selections and reset them.
 */
using Solrato.HelperClasses;

using Xamarin.Forms;

namespace Solrato.Pages
{
    public class MasterPage : ContentPage
    {
        ListView listView;
        
        public ListView ListView { get { return listView; } }

        public MasterPage()
        {

            NavigationPage.SetHasNavigationBar(this, false);
            MenuItemData MainMenu = new MenuItemData();

            listView = new ListView
            {
                ItemsSource = MainMenu,
                ItemTemplate = new DataTemplate(typeof(HomePageMenuItemCells)),
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.White,
                HasUnevenRows = true

            };


            // OnPlatform takes the iOS, Android, then Windows Phone values: green behind the menu
            // on iOS, transparent elsewhere.
            BackgroundColor = Device.OnPlatform(LorronoColors.BritishRacingGreen, Color.Transparent, Color.Transparent);
            Padding = new Thickness(0, 0, 0, 0);
            Icon = "hamburgerWhite.png";
            // MasterDetailPage requires a Title on its Master page, or it throws when shown.
            Title = "Bargain Hunt";

            // The top margin is 20 on iOS, 1 on Android and 0 on Windows Phone.
            var stack = new StackLayout{
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0,0,0,0),
                    Margin = new Thickness(0,Device.OnPlatform(20, 1, 0),0,0),
                    Spacing = 0
                };
                
                stack.Children.Add(new Image
                {
                   Source = "SolratoLogoMenu.png",
                    HorizontalOptions = LayoutOptions.FillAndExpand
                });
                
                // Added between the two images, and with FillAndExpand the list takes the height
                // left over.
                stack.Children.Add(listView);

                stack.Children.Add( new Image
                    {
                       Source = "DefaultFooter.png",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    }
                );

                Content = stack;

               
           
        }

    }
}
