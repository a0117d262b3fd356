/*
 * Supplies shared button colors and builds a nine-row markdown schedule. GetDiscount anchors on
 * the latest 1st, 10th or 20th of the month, moves it back one month, then walks backward through
 * those boundaries, adding 10% more off at each step, from 10% to 90%.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms; 

namespace Solrato
{
    public class Repository
    {
        public static Color SolraToBackgroundButtonColor
        {
            get
            {
                return HelperClasses.LorronoColors.BritishRacingGreen;
            }
        }
         public static Color SolraToTextButtonColor
        {
            get
            {
                return Color.White;
            }
        }


         public static List<AMD_Matrix> GetDiscount()
         {
             List<AMD_Matrix> discounts = new List<AMD_Matrix>();
                DateTime Day = DateTime.Today;
                // Snap to the latest boundary on or before today: days 1-9 give the 1st, 10-19 the
                // 10th, 20 onward the 20th.
                if (Day.Day < 10)
                {
                    Day = new DateTime(Day.Year, Day.Month, 1);
                }
                else if (Day.Day < 20)
                {
                    Day = new DateTime(Day.Year, Day.Month, 10);

                }
                else
                {
                    Day = new DateTime(Day.Year, Day.Month, 20);
                }
                Day = Day.AddMonths(-1);
                Int32 i = 10;
                do
                {
                    // Zero-pad so rows read MM/DD/YYYY, e.g. day 5 becomes "05".
                    string dayPrefix = Day.Day >= 10 ? Day.Day.ToString() : "0" + Day.Day.ToString();
                    string monthPrefix = Day.Month >= 10 ? Day.Month.ToString() : "0" + Day.Month.ToString();
                    AMD_Matrix discount = new AMD_Matrix
                    {
                        DiscountPercentage = i,
                        DiscountRowDate = monthPrefix + "/" + dayPrefix + "/" + Day.Year,
                        DiscountRowText = i + "% off Sticker Price"
                    };
                    if (string.IsNullOrWhiteSpace(discount.DiscountRowDate) != true)
                    {
                        discounts.Add(discount);
                    }

                    // Step back one boundary: 10th to 1st, 20th to 10th, 1st to the previous
                    // month's 20th. E.g. on the 15th the anchor is last month's 10th, so 10% sits
                    // there, 20% on that month's 1st, and 30% on the 20th of the month before.
                    if (Day.Day == 10)
                    {
                        Day = new DateTime(Day.Year, Day.Month, 1);
                    }  
                    else if (Day.Day == 20)
                        {
                            Day = new DateTime(Day.Year, Day.Month, 10);
                        }
                        else
                        {
                            Day = Day.AddMonths(-1);
                            Day = new DateTime(Day.Year, Day.Month, 20);
                        }
                    i = i + 10;
                } while (i <= 90);

                // DaysToDiscount is not set here, so every key is 0 and the stable sort keeps the
                // newest-date-first order in which rows were added.
                return discounts.OrderByDescending(x => x.DaysToDiscount).ToList();
         } 
    }


}
