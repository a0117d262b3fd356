/*
 * Builds a form in code where the user picks a date and types a price, then shows the original
 * price, the discount and today's price from Utils.GetAMDPrice. The constructor finds its controls
 * by their position in the outer layout, so the order of its children matters. OnTextChanged trims
 * the price field as the user types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Solrato
{
	public partial class ManualEntryPage : ContentPage
	{
		public ManualEntryPage()
		{
			InitializeComponent();

			StackLayout stackLayout = new StackLayout
			{
				Padding = new Thickness(10, 25, 10, 0),
				HorizontalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Vertical,
				Children = {
                    new Label {
                        Text = "Enter date and price found on the label to find its current discount",
                        FontSize = 18,
                        TextColor = Color.Black,
                        HorizontalOptions = LayoutOptions.Center,
                    },
                    new DatePickerTextColor
                    {
                        Format = "d",
                        AutomationId = "DatePicker"
                    },
					new Entry
					{
						Placeholder = "Price",
						Keyboard = Keyboard.Numeric
					},
					new Button
					{
						Text = "Submit",
                        BackgroundColor = HelperClasses.LorronoColors.BritishRacingGreen,
						TextColor = Color.White,
					},
                    new StackLayout
                    {
                        Padding = new Thickness(20),
						Children =
						{
							new Label
							{
								// Left without text here; the Submit handler fills this label with
								// the result.
								FontSize = 20,
								TextColor = Color.Black,
							},
						},
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                    },
				},
			};

			// Child indexes follow the order above: 0 label, 1 date picker, 2 price entry, 3
			// button, 4 result layout; reordering the children breaks these casts.
			Entry entryPrice = ((Entry)stackLayout.Children[2]);
			entryPrice.TextChanged += OnTextChanged;

			// With five children, Count() - 1 is 4, the nested layout whose only child is the
			// result label.
			Label labelResults = ((Label)((StackLayout)stackLayout.Children[(stackLayout.Children.Count() - 1)]).Children[0]);

			Button buttonSubmit = ((Button)stackLayout.Children[(stackLayout.Children.Count() - 2)]);
			buttonSubmit.Clicked += (sender, e) =>
			{
				// Clears the previous result first so an empty or rejected entry leaves no stale
				// price on screen.
				labelResults.Text = "";

                if (!string.IsNullOrEmpty(entryPrice.Text))
                {
					// isValid only checks that the text parses; GetAMDPrice still receives the raw
					// entry text, not a parsed number.
					if (isValid(entryPrice.Text))
					{
						var date = ((DatePickerTextColor)stackLayout.Children[1]).Date;
						AMDiscount amd = Utils.GetAMDPrice(date.ToString(), entryPrice.Text);
						var result = "Original Price: " + amd.OriginalPrice.ToString("C") + "\nDiscount: " + amd.AppliedDiscount
							+ "% off\nToday's Price: " + amd.NewPrice.ToString("C");

						labelResults.Text = result;
					}
					else
					{
						DisplayAlert("Invalid Price", "Please enter a valid price", "Ok");
					}
                }
                else
                {
                    // An empty field shows the requirement in the placeholder instead of an alert.
                    entryPrice.Placeholder = "Price is Required!";
                }

				labelResults.Text = "";

				if (!string.IsNullOrEmpty(entryPrice.Text))
                {
					if (Utils.isValidDecimalEntry(entryPrice.Text))
					{
						var date = ((DatePickerTextColor)stackLayout.Children[1]).Date;
						AMDiscount amd = Utils.GetAMDPrice(date.ToString(), entryPrice.Text);
						var result = "Original Price: " + amd.OriginalPrice.ToString("C") + "\nDiscount: " + amd.AppliedDiscount
							+ "% off\nToday's Price: " + amd.NewPrice.ToString("C");

						labelResults.Text = result;
					}
					else
					{
						DisplayAlert("Invalid Price", "Please enter a valid price", "Ok");
					}
				}
                else
                {
                    entryPrice.Placeholder = "Price is Required!";
                }
            };

			if (Device.OS == TargetPlatform.Android)
			{
				entryPrice.TextColor = Color.Black;
			}

			Content = stackLayout;
		}

		/// <summary>
		/// Returns true when double.TryParse accepts the text under the current culture, so 12.50
		/// passes and 12a fails.
		/// </summary>
		private bool isValid(string price)
		{
			double price2;
			if (double.TryParse(price, out price2))
			{
				return true;
			}
			return false;
		}

        private void OnTextChanged(object sender, EventArgs e)
        {
            var entry = sender as Entry;
            var val = entry.Text; //get entry value

            if (val.Length > 0) //if it's not empty
            {
                double x;
                // Text that stops parsing loses its last character, so typing 12a leaves 12;
                // writing Text back raises TextChanged again for the shortened value.
                if (!double.TryParse(val, out x)) { //try to convert it to double - if cannot convert, delete last character
                    val = val.Remove(val.Length - 1);
                    entry.Text = val; //update UI
                }
            }

            // Caps the field at six characters: a seventh keystroke turning 123456 into 1234567 is
            // removed again.
            if (val.Length > 6)
            {
                val = val.Remove(val.Length - 1);
                entry.Text = val; //update UI
            }
        }
	}
}
