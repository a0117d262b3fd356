/*
 * Computes a price after a percentage discount: the user enters a price, picks a step from 5% to
 * 95%, and taps Calculate, which shows the discounted price as currency in a result label. A
 * dictionary maps each picker label to its numeric text, so the selected label looks up the
 * percent to parse. The price entry's text handler limits input to six characters that parse as a
 * double. Alerts cover a missing price, a missing discount, or a failed parse.
 */
using System;

using Xamarin.Forms;
using Solrato.HelperClasses;
using System.Collections.Generic;

namespace Solrato
{
	public partial class PercentageCalculatorPage : ContentPage
	{
		#region data
		/// <summary>
		/// Keys are the picker labels shown to the user; values are the percent as text, parsed at
		/// calculation time.
		/// </summary>
		private Dictionary<string, string> percentDiscount;
		bool hasDiscountBeenSelected;
		#endregion

		#region constructor
		public PercentageCalculatorPage()
		{
			//populate percents dictionary
			#region percentDiscount
			percentDiscount = new Dictionary<string, string>();
			percentDiscount.Add("5%", "5");
			percentDiscount.Add("10%", "10");
			percentDiscount.Add("15%", "15");
			percentDiscount.Add("20%", "20");
			percentDiscount.Add("25%", "25");
			percentDiscount.Add("30%", "30");
			percentDiscount.Add("35%", "35");
			percentDiscount.Add("40%", "40");
			percentDiscount.Add("45%", "45");
			percentDiscount.Add("50%", "50");
			percentDiscount.Add("55%", "55");
			percentDiscount.Add("60%", "60");
			percentDiscount.Add("65%", "65");
			percentDiscount.Add("70%", "70");
			percentDiscount.Add("75%", "75");
			percentDiscount.Add("80%", "80");
			percentDiscount.Add("85%", "85");
			percentDiscount.Add("90%", "90");
			percentDiscount.Add("95%", "95");

			#endregion
			InitializeComponent ();
			var layout = new StackLayout
			{ 
				Padding = new Thickness(10, 20, 10, 0)
			};

			var description = new Label
			{ 
				Text = "Use this calculator to find the price after the applied discount.",
				TextColor = Color.Black,
				FontSize = 18,
				HorizontalOptions = LayoutOptions.Center
			};

			var txtPrice = new Entry
			{
				Keyboard = Keyboard.Numeric,
				TextColor = Color.Black,
				Placeholder = "Price",
				AutomationId = "Price"
			};
			//create our native picker and populate it from our dictionary
			var picker = new MyPicker();
			// Picker item text equals the dictionary key, which lets the click handler map the
			// selected item back to its value.
			foreach (var key in percentDiscount.Keys)
			{
				picker.Items.Add(key);
			}
			picker.Title = "Discount";
			picker.AutomationId = "Discount";
			if (Device.OS == TargetPlatform.Android)
			{
				txtPrice.TextColor = Color.Black;
			}

			var btn = new Button 
			{ 
				Text="Calculate",
				BackgroundColor = LorronoColors.BritishRacingGreen,
				TextColor = Color.White
			};

			// Font size borrows the platform's large named size for an Entry.
			var lblResult = new Label 
			{
				TextColor = Color.Black,
				HorizontalOptions = LayoutOptions.Center,
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Entry))
			};

			layout.Children.Add(description);
			layout.Children.Add(txtPrice);
			layout.Children.Add(picker);

			layout.Children.Add(btn);
			layout.Children.Add(lblResult);

			Content = layout;
			#region event handler
			// Input filtering is wired here; the calculation itself runs only on the button click
			// below.
			txtPrice.TextChanged += OnTextChanged;
			//event handler
			btn.Clicked += (object sender, EventArgs e) => 
			{
				//set our result label to blank
				lblResult.Text = "";
				
				//close keyboard onclick
				txtPrice.Unfocus();
				
				//see if price is empty, if so, ask them to put an amount in
				if (!string.IsNullOrEmpty(txtPrice.Text))
				{
					//print an error if no discount selected
					if (picker.SelectedIndex == -1)
					{
						// The alert is not awaited; return leaves the result label blank.
						DisplayAlert("Percentage Required", "Please choose a percentage discount", "Ok");
						return;
					}

					// SelectedIndex has already been checked not to be -1, so the index into Items
					// and the key lookup both resolve.
					var discount = percentDiscount[picker.Items[picker.SelectedIndex]];
					double givenPrice, givenDiscount;
					//see if we got ptices
					bool successfulPriceParse = double.TryParse(txtPrice.Text, out givenPrice);
					bool successfulDiscountParse = double.TryParse(discount, out givenDiscount);
					//proceed if so
					if (successfulPriceParse && successfulDiscountParse)
					{
						// Subtracts the percent of the price: 80 at 25% gives 80 - 80*0.25 = 60,
						// which the C format shows in the current culture's currency.
						double discountedPrice = givenPrice - (givenPrice * (givenDiscount / 100));
						String result = "Discounted Price: " + discountedPrice.ToString("C");
						lblResult.Text = result;
					}
					else
					{
						DisplayAlert("Something went wrong", "Please check your numbers and try again", "Ok");
						return;
					}
				}
				//if not ask them to put one in
				else
				{
					DisplayAlert("Amount Required", "Please enter an amount to calculate discount", "Ok");
				}
			};
			#endregion
			// Checked once, while the page is built, against whatever the entry holds then; when
			// it is empty, the placeholder becomes a prompt.
			if (!string.IsNullOrEmpty(txtPrice.Text))
			{
				//check max length
				if (Utils.isValidDecimalEntry(txtPrice.Text))
				{
					//Entry is valid so check which percentage
					if (picker.SelectedIndex != -1)
					{
						hasDiscountBeenSelected = true;
					}
					if (hasDiscountBeenSelected)
					{
						var discount = percentDiscount[picker.Items[picker.SelectedIndex]];
						double givenPrice, givenDiscount;
						//see if we got ptices
						bool successfulPriceParse = double.TryParse(txtPrice.Text, out givenPrice);
						bool successfulDiscountParse = double.TryParse(discount, out givenDiscount);
						//proceed if so
						if (successfulPriceParse && successfulDiscountParse)
						{
							var discountedPrice = givenPrice - (givenPrice * (givenDiscount / 100));
							var result = "Discounted Price: " + discountedPrice.ToString("C");
							lblResult.Text = result;
						}
						else
						{
							DisplayAlert("Something went wrong", "Please check your numbers and try again", "Ok");
							return;
						}

					}
					else
					{
						DisplayAlert("Discount Required", "Please select a discount to continue", "Ok");
					}
				}
				else
				{
					DisplayAlert("Invalid Price", "Please enter a valid price", "Ok");
				}
			}
			else
			{
				// Display message that the price is required!
				txtPrice.Placeholder = "Price is Required!";
			}
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Drops the newest character when the text no longer parses as a double or grows past six
		/// characters: '12.5x' becomes '12.5' and '1234567' becomes '123456'. Each check removes a
		/// single trailing character.
		/// </summary>
		void OnTextChanged(object sender, EventArgs e)
		{
			Entry me = sender as Entry;
			var txt = me.Text;
			double x;

			if (txt.Length > 0 && !Double.TryParse(txt, out x))
			{
				txt = txt.Remove(txt.Length - 1);
				me.Text = txt;
			}
			if (txt.Length > 6)
			{
				txt = txt.Remove(txt.Length - 1);
				me.Text = txt;
			}
		}
		#endregion
	}
}
