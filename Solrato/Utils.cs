/*
 * Helper methods: a null-safe non-empty check, a numeric-text check and markdown pricing.
 * GetAMDPrice rebuilds the nine-step schedule of 1st/10th/20th boundaries, starting one month
 * before the latest one, records how many days ago each began, and applies the deepest markdown
 * whose start the item's age has reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Solrato
{
    public static class Utils
    {
        public static bool IsAny<T>(this IEnumerable<T> data)
        {
            // False for null as well as empty, so callers need no separate null check.
            return ((data != null) && data.Any());
        }

        public static AMDiscount GetAMDPrice(string amdDate, string price)
        {
            AMDiscount discount = new AMDiscount();
            // Throws on text that is not a number; isValidDecimalEntry can check first.
            discount.OriginalPrice = Double.Parse(price);
            discount.NewPrice = Double.Parse(price);

            ObservableCollection<AMD_Matrix> discounts = new ObservableCollection<AMD_Matrix>();


            DateTime Day = DateTime.Today;
            if (Day.Day < 10)
            {
                Day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            }
            else if (Day.Day < 20)
            {
                Day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 10);

            }
            else
            {
                Day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 20);
            }
            Day = Day.AddMonths(-1);

            // Start counts grow with each step back, so 10% gets the smallest and 90% the largest.
            TimeSpan elapsed = DateTime.Today.Subtract(Day);
            Int32 discountPct = 10;
            do
            {
                AMD_Matrix newDiscount = new AMD_Matrix
                {
                    //discounts will sort accordingly: highest start day first
                    Mark_Down_Percentage = (short)discountPct,
                    Start_Day_Count = (short)elapsed.Days

                };

                discounts.Add(newDiscount);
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
                elapsed = DateTime.Today.Subtract(Day);
                discountPct += 10;

            } while (discountPct <= 90);

            // Also throws on an unparseable date. An age below the smallest start count, including
            // a future date, matches no row and keeps the full price.
            elapsed = DateTime.Today.Subtract(DateTime.Parse(amdDate));
            // E.g. with start counts 36, 45 and 55 and an item 50 days old, the 45-day row wins.
            var matrixItem = discounts.Where(m => m.Start_Day_Count <= elapsed.Days).OrderByDescending(o => o.Start_Day_Count).FirstOrDefault();
            if (matrixItem != null)
            {
                // Dividing by 100D keeps the fraction: 30% of 20 gives 20 - 6 = 14, where integer
                // division would take nothing off.
                Double newPrice = Double.Parse(price) - (Double.Parse(price) * (matrixItem.Mark_Down_Percentage / 100D));
                discount.AppliedDiscount = matrixItem.Mark_Down_Percentage;
                discount.NewPrice = newPrice;
                discount.OriginalPrice = Double.Parse(price);
            }
            return discount;
        }

        public static bool isValidDecimalEntry(string price)
        {
            double n;
            // Accepts any text double.TryParse accepts under the current culture; the parsed value
            // is discarded.
            return double.TryParse(price, out n);
        }


    }
}
