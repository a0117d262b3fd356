/*
 * Builds the root page: a popover menu from MasterPage beside a navigation stack that starts on
 * WeekendSpecialsPage. Picking a menu entry replaces the whole detail stack with a new instance of
 * that entry's TargetType, styled with the same green bar, then clears the selection and hides the
 * menu.
 */
using System;
using Solrato.HelperClasses;

using Xamarin.Forms;

namespace Solrato.Pages
{
    public class MainPage : MasterDetailPage
    {
        readonly MasterPage MasterPage;

        public MainPage()
        {
            MasterPage = new MasterPage();
            
            Master = MasterPage;

            Detail = new NavigationPage(new WeekendSpecialsPage())
            {
                BarBackgroundColor = LorronoColors.BritishRacingGreen,
                BarTextColor = Color.White,
                
            };

            MasterPage.ListView.ItemSelected += OnItemSelected;
            
        

        this.MasterBehavior = MasterBehavior.Popover;


		}
    

    void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        // Clearing SelectedItem below raises ItemSelected again with a null item; the cast then
        // yields null and nothing happens, as for any item that is not a MenuItem.
        var item = e.SelectedItem as MenuItem;
        if (item != null)
        {
            // TargetType must be a Page with a public parameterless constructor, or CreateInstance
            // or the cast throws.
            Detail = new NavigationPage((Page)Activator.CreateInstance(item.TargetType))
            {
                BarBackgroundColor = LorronoColors.BritishRacingGreen,
                BarTextColor = Color.White
            };
            
            MasterPage.ListView.SelectedItem = null;
            IsPresented = false;
        }
    }
        
    }
}
