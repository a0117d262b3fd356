/*
 * Defines a menu entry as a title, an image file name and the page type it leads to, plus a list
 * that fills itself with seven entries in display order.
 */
using System;
using System.Collections.Generic;

namespace Solrato
{
    public class MenuItem
    {
        public string Title { get; set; }
        /// <summary>
        /// Holds the page class itself, not an instance of it.
        /// </summary>
        public Type TargetType { get; set; }
        public string ImageName { get; set; }
    }

	public class MenuItemData : List<MenuItem>
        {
		public MenuItemData()
		{
			// Add order is the order the rows appear when MenuListView uses this list as its items
			// source.
			Add(new MenuItem
			{
				Title = "Scan Barcode",
				ImageName = "hp_scan.png",
				TargetType = typeof(ScanPage)
			});
			Add(new MenuItem
			{
				Title = "Percentage Calculator",
				ImageName = "hp_percentageCalc.png",
				TargetType = typeof(PercentageCalculatorPage)
			});
			Add(new MenuItem
			{
				Title = "Specials",
                ImageName = "hp_weekendSpecials.png",
				TargetType = typeof(WeekendSpecialsPage)
			});
			Add(new MenuItem
			{
				Title = "How to Bargain Hunt",
                ImageName = "hp_discountCard.png",
				TargetType = typeof(AmdPage)
			});
			Add(new MenuItem
			{
				Title = "Sign up for email",
				ImageName = "hp_email.png",
				TargetType = typeof(SignupPage)
			});
			Add(new MenuItem
			{
				Title = "Store Locations",
				ImageName = "hp_storeLocations.png",
				TargetType = typeof(StoreListByStatePage)
			});
			Add(new MenuItem
			{
				Title = "About",
                ImageName = "hp_about.png",
				TargetType = typeof(VersionPage)
			});
		}
        }
}
