/*
 * Declares an option view with a bindable Text and a bindable Checked flag that starts false; both
 * properties read and write through GetValue and SetValue, so bindings see their changes.
 */
using Xamarin.Forms;

namespace Solrato
{
	public class SegmentedControlOption : View
	{
		public static readonly BindableProperty TextProperty =
			BindableProperty.Create<SegmentedControlOption, string> (p => p.Text, "");
		public string Text {
			get { return (string)GetValue (TextProperty); }
			set { SetValue (TextProperty, value); }
		}

		public static readonly BindableProperty CheckedProperty =
			BindableProperty.Create<SegmentedControlOption, bool> (p => p.Checked, false);
		public bool Checked {
			get { return (bool)GetValue (CheckedProperty); }
			set { SetValue (CheckedProperty, value); }
		}
	}
}
