/*
 * Checks the pricing and entry rules directly against Utils and Repository, plus two controls,
 * without driving the phone. FirstTier recomputes the newest tier start date, so the schedule
 * tests hold on any day they run. Each schedule row's start date must price at that row's
 * percentage, and the day after it must price one tier lower.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace Solrato.Tests
{
    public class RulesTests
    {
        // The newest ten-day boundary one month back, as Utils and Repository compute it.
        static DateTime FirstTier()
        {
            var today = DateTime.Today;
            // Days 1 to 9 snap to the 1st, 10 to 19 to the 10th, and 20 onward to the 20th. For
            // example, 25 May snaps to 20 May, and the method returns 20 April.
            var day = new DateTime(today.Year, today.Month, today.Day < 10 ? 1 : today.Day < 20 ? 10 : 20);
            return day.AddMonths(-1);
        }

        [Fact]
        public void DiscountScheduleListsNineTiersOnTheBoundariesThatPricingUses()
        {
            var rows = Repository.GetDiscount();

            Assert.Equal(Enumerable.Range(1, 9).Select(i => i * 10), rows.Select(r => r.DiscountPercentage));
            Assert.Equal("10% off Sticker Price", rows[0].DiscountRowText);
            Assert.Equal(FirstTier().ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), rows[0].DiscountRowDate);
            foreach (var row in rows)
            {
                var start = DateTime.ParseExact(row.DiscountRowDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                // A row's own start date earns its percentage, and one day later is ten points
                // less. For the first row that is 0, which matches the no-discount test below.
                Assert.Equal(row.DiscountPercentage, Utils.GetAMDPrice(start.ToString(), "100").AppliedDiscount);
                Assert.Equal(row.DiscountPercentage - 10, Utils.GetAMDPrice(start.AddDays(1).ToString(), "100").AppliedDiscount);
            }
        }

        [Fact]
        public void PriceKeepsNoDiscountBeforeTheFirstTier()
        {
            var amd = Utils.GetAMDPrice(FirstTier().AddDays(1).ToString(), "20");

            Assert.Equal(0, amd.AppliedDiscount);
            Assert.Equal(20, amd.NewPrice);
            Assert.Equal(20, amd.OriginalPrice);
        }

        [Fact]
        public void PriceTakesTheHighestTierReachedAndNoMoreThanNinety()
        {
            // Row 2 is the 30% tier, so 20 at 30% off gives 14, compared to six decimal places.
            Assert.Equal(14, Utils.GetAMDPrice(Repository.GetDiscount()[2].DiscountRowDate, "20").NewPrice, 6);
            // Three years back passes every tier, so the discount stops at 90 and 20 drops to 2.
            var ancient = Utils.GetAMDPrice(DateTime.Today.AddYears(-3).ToString(), "20");
            Assert.Equal(90, ancient.AppliedDiscount);
            Assert.Equal(2, ancient.NewPrice, 6);
        }

        [Fact]
        public void DecimalEntryAcceptsNumbersOnly()
        {
            Assert.True(Utils.isValidDecimalEntry("12.5"));
            Assert.False(Utils.isValidDecimalEntry("12.5x"));
            Assert.False(Utils.isValidDecimalEntry(""));
        }

        [Fact]
        public void SegmentedControlRaisesValueChangedOnEverySet()
        {
            var control = new SegmentedControl();
            var seen = 0;
            control.ValueChanged += (s, e) => seen++;

            control.SelectedValue = "A";
            // Setting the same value again still raises the event, so the count reaches 2 and not
            // 1.
            control.SelectedValue = "A";

            Assert.Equal(2, seen);
            Assert.Equal("A", control.SelectedValue);
        }

        [Fact]
        public void ImageResourceExtensionGivesASourceOnlyForAResourceId()
        {
            // A null service provider is accepted, and without a Source no image source is
            // returned.
            Assert.Null(new ImageResourceExtension().ProvideValue(null));
            var source = new ImageResourceExtension { Source = "Solrato.logo.png" }.ProvideValue(null);
            Assert.IsAssignableFrom<StreamImageSource>(source);
        }
    }
}
