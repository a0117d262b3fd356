/*
 * List row for a store found by distance: name, street address, a city/state/ZIP line and a
 * distance text, each bound by property name to the row's binding context. Construction runs in a
 * fixed order: labels are created and bound, placed into a four-row grid, styled, and the grid is
 * then wrapped in a left-padded stack assigned as the cell's view.
 */
using Xamarin.Forms; 

namespace Solrato
{
    public class StoreListingCell : ViewCell
    {
        Label lblStoreName, lblAddress, lblCity, lblState, lblZip, lblDistance;
        StackLayout layoutCityStateZip; 
        Grid gridContent;
        StackLayout layoutContent;

        public StoreListingCell()
        {
            // Every row gets the same fixed 100-unit height.
            this.Height = 100d; 

            // Reordering these calls breaks: BuildPage and Beautify both dereference the labels
            // PopulateLabels creates.
            PopulateLabels(); 
            BuildPage(); 
            Beautify(); 
            
            layoutContent = new StackLayout();
            layoutContent.Padding = new Thickness(10, 0, 0, 0);
            // gridContent exists only after BuildPage, so this wrap must follow it.
            this.layoutContent.Children.Add(gridContent);
            this.View = this.layoutContent; 
        }

        private void PopulateLabels()
        {
            lblStoreName = new Label(); 
            lblStoreName.SetBinding(Label.TextProperty, "Name");

            lblAddress = new Label();
            lblAddress.SetBinding(Label.TextProperty, "Address"); 

            lblCity = new Label();
            lblCity.SetBinding(Label.TextProperty, "City"); 

            lblState = new Label();
            lblState.SetBinding(Label.TextProperty, "State"); 

            lblZip = new Label();
            lblZip.SetBinding(Label.TextProperty, "Zip"); 

            lblDistance = new Label();
            // Binds the preformatted text, not the numeric Distance, so no converter is needed.
            lblDistance.SetBinding(Label.TextProperty, "DistanceInMiles"); 
        }

        private void BuildPage()
        {
            // Horizontal stack keeps city, state and ZIP on one line with 5-unit gaps, taking one
            // grid row as a unit.
            layoutCityStateZip = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5
            };
            layoutCityStateZip.Children.Add(lblCity);
            layoutCityStateZip.Children.Add(lblState);
            layoutCityStateZip.Children.Add(lblZip);
             
            gridContent = new Grid();
            
            // Auto rows size to their content; the numeric values have no proportional effect,
            // unlike Star rows.
            gridContent.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(0.4, GridUnitType.Auto)
            });

            gridContent.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(0.2, GridUnitType.Auto)
            });
            
            gridContent.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(0.2, GridUnitType.Auto)
            });

            gridContent.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(0.2, GridUnitType.Auto)
            });

            gridContent.Children.Add(lblStoreName);
            gridContent.Children.Add(lblAddress);
            gridContent.Children.Add(layoutCityStateZip);
            gridContent.Children.Add(lblDistance);
            
            // Without these calls all four children default to row 0 and overlap.
            Grid.SetRow(lblStoreName, 0);
            Grid.SetRow(lblAddress, 1);
            Grid.SetRow(layoutCityStateZip, 2);
            Grid.SetRow(lblDistance, 3);
        }

        private void Beautify()
        {
            this.lblStoreName.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            this.lblStoreName.TextColor = Color.Black;
            this.lblStoreName.FontAttributes = FontAttributes.Bold; 

            // Distance is small but bold in the app's green, set apart from the black address
            // lines.
            this.lblDistance.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            this.lblDistance.FontAttributes = FontAttributes.Bold;
            this.lblDistance.TextColor = HelperClasses.LorronoColors.BritishRacingGreen;
            
            this.lblAddress.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            this.lblAddress.TextColor = Color.Black;
            
            this.lblCity.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            this.lblCity.TextColor = Color.Black;

            this.lblState.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            this.lblState.TextColor = Color.Black;

            this.lblZip.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            this.lblZip.TextColor = Color.Black;
        }

    }
}
