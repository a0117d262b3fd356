/*
 * Builds the home page menu: a ListView whose rows come from a new MenuItemData list, each drawn
 * by HomePageMenuItemCells. Each cell binds its label to Title and its image to ImageName by
 * property name, so renaming those MenuItem properties breaks the rows without a compile error.
 */
using Xamarin.Forms;

namespace Solrato
{
    public class MenuListView : ListView
    {

        public MenuListView()
        {
			var data = new MenuItemData();

            RowHeight = 55;
            ItemsSource = data;
            VerticalOptions = LayoutOptions.FillAndExpand;
            // The template creates one HomePageMenuItemCells per row, and that row's MenuItem
            // becomes its binding context.
            ItemTemplate = new DataTemplate(typeof(HomePageMenuItemCells));
            SeparatorVisibility = SeparatorVisibility.Default;
            SeparatorColor = Color.Gray;
        }
    }

    public class HomePageMenuItemCells : ViewCell
    {
        private Label lblMenuItem;
        private Image imgMenuItem;
        private Grid Grid;

        public HomePageMenuItemCells()
        {
            // PopulateLabels must run first: BuildPage styles the two controls it creates and
            // places them in the grid that becomes View.
            PopulateLabels();
            BuildPage();

            View = Grid;
            View.AutomationId = "MenuItem";
        }

        private void PopulateLabels()
        {
            lblMenuItem = new Label();
            lblMenuItem.SetBinding(Label.TextProperty, "Title");

            imgMenuItem = new Image();
            imgMenuItem.SetBinding(Image.SourceProperty, "ImageName");
        }

        private void BuildPage()
        {
            imgMenuItem.MinimumWidthRequest = 20;
            imgMenuItem.MinimumHeightRequest = 20;
            lblMenuItem.VerticalOptions = LayoutOptions.Center;
            lblMenuItem.TextColor = Color.Black;
            lblMenuItem.FontAttributes = FontAttributes.Bold;
            lblMenuItem.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

            // One auto-height row with columns in a 1:5 star ratio, so after spacing the image
            // gets a sixth of the width and the label the rest.
            Grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition {Height = GridLength.Auto},
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(5, GridUnitType.Star)}
                },
                ColumnSpacing = 10,
                Padding = new Thickness(10, 0, 5, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };

            Grid.Children.Add(imgMenuItem, 0, 0);
            Grid.Children.Add(lblMenuItem, 1, 0);
        }
    }

}
