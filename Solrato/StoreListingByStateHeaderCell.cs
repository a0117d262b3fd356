/*
 * Group header row for a store list: a white label bound to Key, as exposed by Grouping, on a
 * green padded band.
 */
using Solrato.HelperClasses;
using Xamarin.Forms; 

namespace Solrato
{
    public class StoreListingByStateHeaderCell:ViewCell 
    {
        readonly Label lblState;

        readonly ContentView cellView; 

        public StoreListingByStateHeaderCell()
        {
            Height = 30; 

            lblState = new Label();
            lblState.SetBinding(Label.TextProperty, "Key"); 

            // cellView must exist before Beautify, which sets its background and padding.
            this.cellView = new ContentView { Content = this.lblState };
            
            Beautify(); 

            this.View = cellView; 
        }

        private void Beautify()
        {
            lblState.FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            lblState.TextColor = Color.White;
            // Centers the text vertically within the 30-unit header.
            lblState.VerticalOptions = LayoutOptions.Center; 
            cellView.BackgroundColor = LorronoColors.BritishRacingGreen;
            cellView.Padding = 5; 
        }
    }
}
