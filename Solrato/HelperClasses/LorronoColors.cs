/*
 * Supplies one shared brand colour, RGB 31, 94, 53, used for navigation bars and buttons.
 */
using Xamarin.Forms;

namespace Solrato.HelperClasses
{
    public static class LorronoColors
    {
        public static Color BritishRacingGreen
        {
            get { return Color.FromRgb(31, 94, 53); }
        }
    }
}
