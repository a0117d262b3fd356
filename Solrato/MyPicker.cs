/*
 * Picker subclass with no members, used by the discount calculator page.
 */
using Xamarin.Forms;
namespace Solrato
{
	public class MyPicker : Picker
	{
		
	}	
}
