/*
 * Builds a scrolling page in code: a top image, a padded block of centered promotional text, and a
 * second image, stacked vertically in that order.
 */
using Xamarin.Forms;

namespace Solrato
{
	public partial class AmdPage : ContentPage
	{
		public AmdPage()
		{
			// The XAML content is loaded first, then replaced below when Content is set to the
			// scroll view.
			InitializeComponent ();
		    var masterStackLayout = new StackLayout
		    {
		        HorizontalOptions = LayoutOptions.StartAndExpand
		    };
            // wrap labels in stacklayout for padding
            var swLayout = new StackLayout
            {
                Padding = 20,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var logo = new Image
		    {
		        Source = ImageSource.FromFile("SeeYellow01.png"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
		    };
		    // Line breaks are written into the string, so the centered text breaks at these fixed
		    // points as well as wherever the label width runs out.
		    var textLabel = new Label
		    {
                Text = "Big changes, and even bigger savings are hapening at Thrift Corner!" +
                        "\nPrices are now being reduced daily. This lets us introduce fresh," +
                        "\nname-brand merchandise at a quicker rate, while still offering you" +
                        "\nthe great deals you deserve." +
                        "\n" + "\nLooking for the deepest discounts? Find the yellow tags! These items" + 
                        "\nare priced to move, which means it's the best deal you'll get" +
                        "\nbefore the product is gone for good." +
                        "\n" +
                        "\nHead to your local Thrift Corner" +
                        "\nto see how Saving Just Got Amazing today",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
		    };
            var logo2 = new Image
            {
                Source = ImageSource.FromFile("BetterBargains05.png"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };

            // The label sits inside swLayout so that its 20-unit padding surrounds the text.
            swLayout.Children.Add(textLabel);

		    masterStackLayout.Children.Add(logo);
            masterStackLayout.Children.Add(swLayout);
            masterStackLayout.Children.Add(logo2);

            // Wrapping the stack in a ScrollView lets the long text and both images scroll when
            // together they are taller than the screen.
            var scrollView = new ScrollView { Content = masterStackLayout };
			
			//set the layout content
		    Content = scrollView;
		}

		/// <summary>
		/// Only calls the base implementation; nothing extra happens when the page appears.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
		}
	}
}
