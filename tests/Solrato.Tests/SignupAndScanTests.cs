/*
 * Drives sign-up and barcode scanning through the PhoneTests phone helper, checking both the
 * rendered screen text and the rows written to the cloud tables. AtSignup opens the sign-up page
 * and types only the fields it is given. Scan records the scanned-items row count before scanning,
 * so only the rows added by that scan reach AssertLogged. The sign-up flag from ILocalStorage,
 * read through DependencyService, is expected to be set after a successful submit and left unset
 * after every failure shown.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using static Solrato.Tests.PhoneTests;

namespace Solrato.Tests
{
    /// <summary>Sign-up and barcode scanning, through the phone and the cloud stand-in.</summary>
    public class SignupAndScanTests
    {
        static Android.Phone AtSignup(string email, string confirm, string zip)
        {
            var phone = Launch();
            Open(phone, "Sign up for email");
            // Empty values are never typed, so a field left blank stays untouched, which the
            // "Email Address Required" case relies on.
            foreach (var (entry, text) in new[] { ("Email", email), ("Confirm Email", confirm), ("Zip Code", zip) })
                if (text != "")
                    phone.Do("type " + entry + " " + text);
            return phone;
        }

        [Fact]
        public void SignupStoresTheCustomerAndSetsTheFlag()
        {
            var phone = AtSignup("shopper@example.com", "shopper@example.com", "19102");

            Assert.Contains("ALERT Thank you!: Your information has been received [Ok]", phone.Do("tap Submit"));
            // After a successful submit the expected screen clears Email and Zip Code but still
            // shows Confirm Email.
            Assert.Contains("[Email: ]\n[Confirm Email: shopper@example.com]\n[Zip Code: ]\n", phone.Do("tap Ok"));
            Assert.Contains(Cloud.Rows("Selrefen_Customer_Info"), r => (string)r["email"] == "shopper@example.com" && (string)r["zip"] == "19102");
            Assert.True(DependencyService.Get<ILocalStorage>().GetValueForUserSignup());
        }

        /// <summary>
        /// The cases follow the order the rules are checked, and each one passes the earlier rules
        /// before failing one. For example, "1910" has a valid, matching email but only four zip
        /// digits.
        /// </summary>
        [Theory]
        [InlineData("", "", "", "Email Address Required")]
        [InlineData("shopper@", "shopper@", "19102", "Invalid Email Address")]
        [InlineData("shopper@example.com", "other@example.com", "19102", "Email do not match")]
        [InlineData("shopper@example.com", "shopper@example.com", "", "Zip Code Required")]
        [InlineData("shopper@example.com", "shopper@example.com", "1910", "Invalid Zip Code")]
        public void SignupChecksEachRuleInOrder(string email, string confirm, string zip, string alert)
        {
            var phone = AtSignup(email, confirm, zip);

            Assert.Contains("ALERT " + alert + ":", phone.Do("tap Submit"));
            Assert.False(DependencyService.Get<ILocalStorage>().GetValueForUserSignup());
        }

        [Fact]
        public void SignupWhenTheCloudFailsAlertsAndKeepsTheFields()
        {
            var phone = AtSignup("down@example.com", "down@example.com", "19102");

            // Only the submit runs while the cloud is down, so the Ok tap that follows sees the
            // fields still filled and no "..." on screen.
            Cloud.Down(() => Assert.Contains("ALERT Something went wrong:", phone.Do("tap Submit")));
            var screen = phone.Do("tap Ok");
            Assert.Contains("[Email: down@example.com]\n[Confirm Email: down@example.com]\n[Zip Code: 19102]\n", screen);
            Assert.DoesNotContain("...", screen);
            Assert.False(DependencyService.Get<ILocalStorage>().GetValueForUserSignup());
        }

        [Fact]
        public void SignupOfflineStoresNothing()
        {
            var phone = AtSignup("offline@example.com", "offline@example.com", "19102");
            phone.Do("network off");

            Assert.Contains("ALERT Couldn't connect to the internet:", phone.Do("tap Submit"));
            Assert.DoesNotContain(Cloud.Rows("Selrefen_Customer_Info"), r => (string)r["email"] == "offline@example.com");
        }

        static string Scan(string code, out Newtonsoft.Json.Linq.JToken[] newRows, string locale = null)
        {
            var phone = Launch();
            if (locale != null)
                Locale(phone, locale);
            // The count is taken before the camera is primed and the scan tapped, so Skip(before)
            // leaves just the new rows.
            var before = Cloud.Rows("Selrefen_Scanned_Items").Count;
            phone.Do("camera " + code);
            Open(phone, "Scan Barcode");
            var screen = phone.Do("tap Scan");
            newRows = Cloud.Rows("Selrefen_Scanned_Items").Skip(before).ToArray();
            return screen;
        }

        static void AssertLogged(Newtonsoft.Json.Linq.JToken[] rows, string barcode, bool found)
        {
            var row = Assert.Single(rows);
            Assert.Equal(barcode, (string)row["barcode"]);
            Assert.Equal(found, (bool)row["item_found"]);
            // Every logged row carries the phone helper's make, model, OS version and app version.
            Assert.Equal(new[] { "StandIn", "Phone 1", "7.1.1", "3.2.2" },
                new[] { "make", "model", "os_version", "app_version" }.Select(k => (string)row[k]));
        }

        [Fact]
        public void ScanOfAMarkedDownItemGivesTodaysPriceAndIsLogged()
        {
            var screen = Scan("2000000000015", out var rows);

            Assert.Contains("ALERT Woo-hoo! you get 90% off!: Item: Wool Coat\nToday's Price: $2.00 [Ok]", screen);
            AssertLogged(rows, "2000000000015", true);
            // The same scan under de-DE must format the price as "2,00 €" instead of "$2.00".
            Assert.Contains("ALERT Woo-hoo! you get 90% off!: Item: Wool Coat\nToday's Price: 2,00 € [Ok]", Scan("2000000000015", out _, "de-DE"));
        }

        [Theory]
        [InlineData("2000000000022", true, "ALERT New Arrival:")]
        [InlineData("2999999999999", false, "ALERT Non Discounted Item:")]
        [InlineData("123", false, "ALERT Strange  Barcode:")]
        public void ScanBranchesAlertAndLog(string code, bool found, string alert)
        {
            Assert.Contains(alert, Scan(code, out var rows));
            AssertLogged(rows, code, found);
        }

        [Fact]
        public void ScanOfAYearlessDateTakesItsLatestDayNotAfterToday()
        {
            // If today were 10 February, 15 March of this year is still ahead, so the date moves
            // back to 15 March of last year.
            var date = new DateTime(DateTime.Today.Year, 3, 15);
            if (date > DateTime.Today)
                date = date.AddYears(-1);
            var discount = Utils.GetAMDPrice(date.ToString(), "16").AppliedDiscount;

            var screen = Scan("2000000000039", out var rows);

            // The expected alert is derived from GetAMDPrice on the same date, so a discount under
            // 10 means New Arrival.
            Assert.Contains(discount < 10 ? "ALERT New Arrival:" : "ALERT Woo-hoo! you get " + discount + "% off!", screen);
            AssertLogged(rows, "2000000000039", true);

            // Tomorrow's day without a year is a day of last year, long marked down.
            var tomorrow = DateTime.Today.AddDays(1).ToString("M/d", System.Globalization.CultureInfo.InvariantCulture);
            // The row is marked yearless, and its price of 10 at the 90% ceiling gives $1.00.
            Cloud.Add("Amd_Items", new Newtonsoft.Json.Linq.JObject
            {
                ["Barcode"] = "2000000000046", ["Description"] = "Wool Scarf", ["Amd_Date"] = tomorrow, ["Price"] = 10, ["AMDDateIsYearless"] = true
            });
            Assert.Contains("ALERT Woo-hoo! you get 90% off!: Item: Wool Scarf\nToday's Price: $1.00 [Ok]", Scan("2000000000046", out _));
        }

        [Fact]
        public void CancelledScanShowsAndLogsNothing()
        {
            var screen = Scan("", out var rows);

            // An empty camera code leaves the Scan Barcode page unchanged and logs nothing.
            Assert.Equal("== Scan Barcode\n(Scan)\n(Enter Price Manually)\n", screen);
            Assert.Empty(rows);
        }

        [Fact]
        public void ScanOfflineAlertsThenOpensManualEntry()
        {
            var phone = Launch();
            phone.Do("network off");
            Open(phone, "Scan Barcode");

            // Offline, the scan alert's Ok leads to manual entry instead of back to the scan page.
            Assert.Contains("ALERT Network Unavailable: Please enter the discount manually to see your additional savings [Ok]", phone.Do("tap Scan"));
            Assert.StartsWith("== Manual Entry\n", phone.Do("tap Ok"));
        }
    }
}
