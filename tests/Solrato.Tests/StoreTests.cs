/*
 * Drives the store pages through the phone helper: the state-grouped list, the five nearest, the
 * map with its zip box, and store details with call and directions. It also covers how those pages
 * look with no network or with the cloud down. AtStoreList sets the reported location before
 * opening the list, because Nearest, Map and Directions use it, and "off" is passed where no
 * location fix is wanted. Pages are compared as rendered text: "==" heads a page, "#" is a state
 * heading, "-" is a store row and "<img: ...>" is an image. The last test calls
 * WeekendSpecialsManager directly and reads the Weekend_Specials table back.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Solrato.Tests.PhoneTests;

namespace Solrato.Tests
{
    /// <summary>The store jobs, through the phone and the cloud stand-in.</summary>
    public class StoreTests
    {
        /// <summary>
        /// The default location is the same point that later shows up as saddr in the directions
        /// links.
        /// </summary>
        static Android.Phone AtStoreList(string location = "39.95,-75.16")
        {
            var phone = Launch();
            phone.Do("location " + location);
            Open(phone, "Store Locations");
            return phone;
        }

        [Fact]
        public void StoresAreGroupedUnderTheirStatesInCityOrder()
        {
            var phone = Launch();
            var screen = Open(phone, "Store Locations");

            // Only state headings and store rows are kept. Store rows are pipe-separated as name,
            // street, city, state, zip and phone.
            var lines = screen.Split('\n').Where(l => l.StartsWith("#") || l.StartsWith("-")).ToList();
            Assert.Equal("# Delaware", lines[0]);
            Assert.StartsWith("- Thrift Corner Dover | 100 N Dupont Hwy | Dover | Delaware | 19901 | (302) 555-0103", lines[1]);
            Assert.Equal(new[] { "# Delaware", "# New Jersey", "# Pennsylvania" }, lines.Where(l => l.StartsWith("#")));
            // Column 2 is the city, and both Philadelphia stores must appear, sorted by city
            // within the state.
            var pennsylvania = lines.SkipWhile(l => l != "# Pennsylvania").Skip(1).Select(l => l.Split(" | ")[2]);
            Assert.Equal(new[] { "Allentown", "Norristown", "Philadelphia", "Philadelphia" }, pennsylvania);

            Assert.StartsWith("== Store Details\n<img: mapIcon.png>\nThrift Corner Dover\n", phone.Do("tap Thrift Corner Dover"));
        }

        [Fact]
        public void StoreListIsOfflineWithoutNetwork()
        {
            var phone = Launch();
            phone.Do("network off");

            Assert.Equal("== \n<img: noInternet.png>\n", Open(phone, "Store Locations"));
        }

        [Theory]
        [InlineData("Nearest")]
        [InlineData("Map")]
        public void LocationOffOffersTheSettingsAndOkOpensThem(string button)
        {
            var phone = AtStoreList("off");

            Assert.Contains("ALERT Location Services Required: Please turn Location Services(GPS) on to use this feature [Ok/Cancel]",
                phone.Do("tap " + button));
            // Ok is expected to start the location settings action and then return to the list,
            // while Cancel only dismisses the alert.
            Assert.StartsWith("START android.settings.LOCATION_SOURCE_SETTINGS\n== Stores by State\n", phone.Do("tap Ok"));
            phone.Do("tap " + button);
            Assert.StartsWith("== Stores by State\n", phone.Do("tap Cancel"));
        }

        [Fact]
        public void NearestListsTheFiveClosestWithMiles()
        {
            // This point sits on the Walnut Street store, so its distance is 0.00 and Camden
            // follows at just over two miles.
            var phone = AtStoreList("39.9495,-75.1667");

            var rows = phone.Do("tap Nearest").Split('\n').Where(l => l.StartsWith("- ")).ToList();

            Assert.Equal(5, rows.Count);
            Assert.StartsWith("- Thrift Corner Walnut Street |", rows[0]);
            Assert.EndsWith("| 0.00 mi", rows[0]);
            Assert.StartsWith("- Thrift Corner Camden |", rows[1]);
            Assert.Matches(@"\| 2\.\d\d mi$", rows[1]);
            // The mileage is taken from the end of each row and must already be in ascending
            // order.
            var miles = rows.Select(r => double.Parse(Regex.Match(r, @"([\d.]+) mi$").Groups[1].Value)).ToList();
            Assert.Equal(miles.OrderBy(m => m), miles);
            // Dover and Allentown are farther away than the five listed stores, so neither may
            // appear.
            Assert.DoesNotContain(rows, r => r.Contains("Dover") || r.Contains("Allentown"));
            Assert.StartsWith("== Store Details\n<img: mapIcon.png>\nThrift Corner Camden\n", phone.Do("tap Thrift Corner Camden"));
        }

        [Fact]
        public void MapPinsEveryStoreAndGoCentresOnAZipCode()
        {
            var phone = AtStoreList();
            var map = phone.Do("tap Map");
            // The pattern requires nine store pins after the centre, which is the device location.
            Assert.Matches(@"<map centre 39\.95,-75\.16; pins: (Thrift Corner [\w ]+(, |>)){9}", map);

            // The letter is dropped, so "19a90" becomes "1990", and with only four digits Go
            // cannot be tapped.
            Assert.Contains("[Zip Code: 1990]", phone.Do("type Zip Code 19a90"));
            Assert.Contains("NOTHING TO TAP Go", phone.Do("tap Go"));
            // Typing "12" onto "1990" keeps only the "1", because the field stops at five digits
            // and gives 19901.
            Assert.Contains("[Zip Code: 19901]", phone.Do("type Zip Code 12"));
            Assert.Contains("<map centre 39.1582,-75.5244;", phone.Do("tap Go"));
            phone.Do("clear Zip Code");
            phone.Do("type Zip Code 99999");
            // An unknown zip leaves the map centred where the last valid zip put it.
            Assert.StartsWith("== Map of Stores\n[Zip Code: 99999]\n(Go)\n<map centre 39.1582,-75.5244;", phone.Do("tap Go"));

            Assert.StartsWith("== Store Details\n<img: mapIcon.png>\nThrift Corner Dover\n", phone.Do("tap Thrift Corner Dover"));
        }

        [Fact]
        public void MapIsOfflineWithoutNetwork()
        {
            var phone = AtStoreList();
            phone.Do("network off");

            Assert.Equal("== Map of Stores\n<img: unableToConnect.png>\n", phone.Do("tap Map"));
        }

        [Fact]
        public void DetailsShowTheStoreAndCallAndDirectionsOpenTheirAddresses()
        {
            var phone = AtStoreList();
            var details = phone.Do("tap Thrift Corner Camden");

            Assert.Equal("== Store Details\n<img: mapIcon.png>\nThrift Corner Camden\n500 Federal St\nCamden, New Jersey 08101\n" +
                         "(856) 555-0105\n(Call Store)\n(Directions)\nStore Hours:\nMon - Sun\n9am - 9pm\n", details);
            // The phone number is written with dashes in the tel: link.
            Assert.StartsWith("OPEN tel:856-555-0105\n", phone.Do("tap Call Store"));
            // daddr is the store's coordinates and saddr is the device location.
            Assert.StartsWith("OPEN http://maps.google.com/?daddr=39.945,-75.118&saddr=39.95,-75.16\n", phone.Do("tap Directions"));
        }

        [Fact]
        public void DirectionsAskForLocationWithoutAFixAndWriteCoordinatesWithDotsInAnyLocale()
        {
            var phone = AtStoreList("off");
            phone.Do("tap Thrift Corner Camden");

            Assert.Contains("ALERT Location Services Required: Please turn on Location Services to use this feature [Ok]", phone.Do("tap Directions"));
            phone.Do("tap Ok");
            phone.Do("location 39.95,-75.16");
            Locale(phone, "de-DE");
            // Under de-DE the coordinates must still be written with dots, so the link matches the
            // one built in the default locale.
            Assert.StartsWith("OPEN http://maps.google.com/?daddr=39.945,-75.118&saddr=39.95,-75.16\n", phone.Do("tap Directions"));
        }

        [Fact]
        public void StorePagesShowTheirImagesWhenTheCloudIsDown()
        {
            var phone = AtStoreList();
            // With the cloud down, each store page is expected to show only an image, whether or
            // not the network is up.
            Cloud.Down(() =>
            {
                Assert.Equal("== Stores Near Me\n<img: noInternet.png>\n", phone.Do("tap Nearest"));
                phone.Do("back");
                Assert.Equal("== Map of Stores\n<img: unableToConnect.png>\n", phone.Do("tap Map"));
                phone.Do("back");
                Assert.Equal("== Store Details\n<img: unableToConnect.png>\n", phone.Do("tap Thrift Corner Camden"));
                Assert.Equal("== Stores by State\n<img: noInternet.png>\n", Open(phone, "Store Locations"));
            });
        }

        [Fact]
        public async System.Threading.Tasks.Task WeekendSpecialsManagerRegistersItselfAndStoresTheRow()
        {
            var manager = new WeekendSpecialsManager();
            // Constructing the manager is expected to register it as App.WeekendManager.
            Assert.Same(manager, App.WeekendManager);

            var special = new Weekend_Specials { TextPushed = "Half off all coats this weekend" };
            await manager.SaveWeekendSpecialsAsync(special);

            var row = Cloud.Rows("Weekend_Specials").Single(r => (string)r["textPushed"] == special.TextPushed);
            // Saving must give the object an ID, and that ID must equal the id stored in the row.
            Assert.Equal(special.ID, (string)row["id"]);
            Assert.False(string.IsNullOrEmpty(special.ID));
        }
    }
}
