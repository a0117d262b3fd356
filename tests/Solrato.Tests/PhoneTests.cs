using System;
using Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solrato.Tests
{
    /// <summary>Jobs driven through the stand-in phone from the app's launcher activity.</summary>
    public class PhoneTests
    {
        /// <summary>
        /// Passes Phone.Launch the assembly that holds the app's MainActivity.
        /// </summary>
        internal static Phone Launch() => Phone.Launch(typeof(Solrato.Droid.MainActivity).Assembly);

        /// <summary>Sets the phone's locale, as its settings would.</summary>
        internal static void Locale(Phone phone, string name) =>
            phone.Looper.Send(_ => System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(name), null);

        /// <summary>
        /// The drawer has to be open before one of its entries can be tapped, so "menu" comes
        /// first. The screen returned is the one after the tap.
        /// </summary>
        internal static string Open(Phone phone, string menuEntry)
        {
            phone.Do("menu");
            return phone.Do("tap " + menuEntry);
        }

        [Fact]
        public void StartShowsSpecialsThenTheDrawer()
        {
            var phone = Launch();

            var drawer = phone.Do("menu");

            // The header, logo and Scan Barcode entry must be the very first lines of the drawer,
            // while About and the footer image only have to appear somewhere after them.
            Assert.StartsWith("== Bargain Hunt\n<img: SolratoLogoMenu.png>\n- <img: hp_scan.png> | Scan Barcode\n", drawer);
            Assert.Contains("- <img: hp_about.png> | About\n<img: DefaultFooter.png>\n", drawer);
            Assert.DoesNotContain("MISSING", drawer);
        }

        [Fact]
        public void SpecialsShowThePinchZoomFlyerOnlineAndTheNoInternetImageOffline()
        {
            var phone = Launch();
            // Going back from the launch screen must show only the Specials page: a pinch-zoomable
            // web view whose HTML names specials.jpg.
            Assert.Matches(@"^== Specials\n<web zoom=pinch: <html.*specials\.jpg.*</html>>\n$", phone.Do("back"));

            // With the network off, opening Specials again must show the noInternet image and
            // nothing else.
            phone.Do("network off");
            Assert.Equal("== Specials\n<img: noInternet.png>\n", Open(phone, "Specials"));
        }

        [Fact]
        public void CalculatorGivesTheDiscountedPrice()
        {
            var phone = Launch();
            Open(phone, "Percentage Calculator");
            phone.Do("type Price 40");
            // Worked example: a price of 40 with 25% off gives 40 × 0.75 = $30.00.
            phone.Do("pick Discount 25%");

            Assert.Contains("Discounted Price: $30.00", phone.Do("tap Calculate"));
        }

        [Fact]
        public void CalculatorAsksForWhatIsMissing()
        {
            var phone = Launch();
            // An empty Price entry shows "Price is Required!" as its placeholder, with no text
            // after the colon.
            Assert.Contains("[Price is Required!: ]", Open(phone, "Percentage Calculator"));

            // The checks come in order: first the missing price is reported. Once a price is
            // entered, the missing percentage is reported, and no result appears.
            Assert.Contains("ALERT Amount Required: Please enter an amount to calculate discount [Ok]", phone.Do("tap Calculate"));
            phone.Do("tap Ok");
            phone.Do("type Price 40");
            var screen = phone.Do("tap Calculate");
            Assert.Contains("ALERT Percentage Required: Please choose a percentage discount [Ok]", screen);
            Assert.DoesNotContain("Discounted Price", screen);
        }

        /// <summary>
        /// The same entry rules are checked on both pages. The Scan Barcode price entry is reached
        /// through AtManualEntry.
        /// </summary>
        [Theory]
        [InlineData("Percentage Calculator")]
        [InlineData("Scan Barcode")]
        public void PriceEntriesDropBadKeysAndASeventhCharacter(string page)
        {
            Phone phone;
            if (page == "Scan Barcode")
                phone = AtManualEntry(out _);
            else
                Open(phone = Launch(), page);

            // Only digits and the dot are kept, so "1a2.x5" becomes 12.5.
            Assert.Contains(": 12.5]", phone.Do("type Price 1a2.x5"));
            phone.Do("clear Price");
            // Input stops at six characters, so the 7 is dropped.
            Assert.Contains(": 123456]", phone.Do("type Price 1234567"));
        }

        [Fact]
        public void HowToBargainHuntShowsTheLogosAroundTheExplanation()
        {
            var screen = Open(Launch(), "How to Bargain Hunt");

            // The (.|\n)* part lets the explanation span any number of lines between the two
            // logos.
            Assert.Matches(@"^== How to Bargain Hunt\n<img: SeeYellow01.png>\nBig changes(.|\n)*Saving Just Got Amazing today\n<img: BetterBargains05.png>\n$", screen);
        }

        [Fact]
        public void AboutShowsTheVersionAndOpensTermsPrivacyAndZxing()
        {
            var phone = Launch();
            var about = Open(phone, "About");
            Assert.Contains("Version: 3.2.2\n© Copyright " + DateTime.Now.Year + " Example Software Co.\n", about);

            Assert.StartsWith("== Terms of Use\n", phone.Do("tap Terms of Use"));
            phone.Do("back");
            Assert.StartsWith("== Privacy Policy\n", phone.Do("tap Privacy Policy"));
            phone.Do("back");
            // Tapping ZXing opens the link outside the app and leaves the About page showing.
            Assert.StartsWith("OPEN https://github.com/zxing/zxing\n== About\n", phone.Do("tap ZXing"));
        }

        /// <summary>
        /// Returns the phone at the manual price entry screen and passes that screen back through
        /// the out parameter.
        /// </summary>
        static Phone AtManualEntry(out string screen)
        {
            var phone = Launch();
            Open(phone, "Scan Barcode");
            screen = phone.Do("tap Enter Price Manually");
            return phone;
        }

        [Fact]
        public void ManualEntryPricesTheLabelWithABlackDatePicker()
        {
            var phone = AtManualEntry(out var screen);
            // The date picker starts at today's date, written as M/d/yyyy in the invariant
            // culture, with black text.
            Assert.Contains("{date: " + DateTime.Today.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "} text=Black",
                screen);

            phone.Do("date " + DateTime.Today.AddYears(-3).ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            phone.Do("type Price 20");

            // A date three years back with a price of 20 gives 90% off, so 20 × 0.10 = $2.00.
            Assert.Contains("Original Price: $20.00\nDiscount: 90% off\nToday's Price: $2.00\n", phone.Do("tap Submit"));
        }

        [Fact]
        public void ManualEntryAsksForAnEmptyPrice()
        {
            var phone = AtManualEntry(out _);

            // Submitting an empty price keeps the placeholder showing and prices no label.
            var screen = phone.Do("tap Submit");

            Assert.Contains("[Price is Required!: ]", screen);
            Assert.DoesNotContain("Original Price", screen);
        }
    }
}
