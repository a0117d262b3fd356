/*
 * Subclass of DatePicker that adds no members of its own.
 */
using Xamarin.Forms;
namespace Solrato
{
	public class DatePickerTextColor : DatePicker
	{
        public DatePickerTextColor()
		{
			
		}
	}	
}
