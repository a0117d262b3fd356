/*
 * Pairs a display title with an image string for one home page item.
 */
namespace Solrato
{
	public class HomePageItems
	{
		public string Title { get; set; }
		public string Image { get; set; }
	}
}
