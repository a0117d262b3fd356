/*
 * Holds a list of option children and a selected value; assigning SelectedValue stores it and
 * raises ValueChanged with empty event args, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Solrato
{
	/// See:
	/// http://stackoverflow.com/questions/11216744/soft-coded-segment-control-for-ios6/11217427#11217427
	public class SegmentedControl : View, IViewContainer<SegmentedControlOption>
	{
		private string selectedValue;

		public IList<SegmentedControlOption> Children { get; set; }

		public SegmentedControl()
		{
			Children = new List<SegmentedControlOption> { };
		}

		public event ValueChangedEventHandler ValueChanged;

		public string SelectedValue
		{
			get { return selectedValue; }
			set
			{
				selectedValue = value;
				// The null check skips raising the event when no handler is subscribed.
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
			}
		}
		public delegate void ValueChangedEventHandler(object sender, EventArgs e);
	}
}
