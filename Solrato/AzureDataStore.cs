/*
 * Reads and writes the app's cloud tables through a MobileServiceClient built from Keys, and the
 * assembly attribute registers it with Xamarin.Forms DependencyService. Reads fetch a whole table
 * and filter it in memory, and GetStoreDetails reuses GetStores, which maps each row through
 * ToStoreInfo. Each write inserts one new row and returns the insert task.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Solrato;
using Xamarin.Forms;

[assembly: Dependency(typeof(AzureDataStore))]

namespace Solrato
{
    /// <summary>
    /// The pages' cloud data access, over the mobile service's tables.
    /// </summary>
    public class AzureDataStore : IAzureDataStore
    {
        readonly MobileServiceClient client = new MobileServiceClient(Keys.ApplicationURL, Keys.ApplicationKey);

        /// <summary>
        /// An item that is not found comes back empty, with a null Barcode.
        /// </summary>
        public async Task<Amd_Items> GetItem(string barcode)
        {
            var items = await client.GetTable<Amd_Items>().ToListAsync();
            // Barcodes must match exactly, with case. When several rows share a barcode, the first
            // row in the fetched list wins.
            return items.FirstOrDefault(i => i.Barcode == barcode) ?? new Amd_Items();
        }

        public async Task<List<StoreInfo>> GetStores()
        {
            var stores = await client.GetTable<Selrefen_Stores>().ToListAsync();
            return stores.Select(ToStoreInfo).ToList();
        }

        public async Task<StoreInfo> GetStoreDetails(string StoreName)
        {
            // Gives null when no store has exactly this name. Each call downloads and maps the
            // whole table again, so one row with an unparsable coordinate makes this throw even
            // when a different store is asked for.
            return (await GetStores()).FirstOrDefault(s => s.Name == StoreName);
        }

        public Task SaveBarcode(string barcode, bool itemFoundOnCloud, string make, string model, string OSVersion, string appVersion)
        {
            // The scan time comes from the device's local clock (DateTime.Now), not UTC.
            return client.GetTable<Selrefen_Scanned_Items>().InsertAsync(new Selrefen_Scanned_Items
            {
                barcode = barcode,
                item_found = itemFoundOnCloud,
                make = make,
                model = model,
                os_version = OSVersion,
                app_version = appVersion,
                date_scanned = DateTime.Now
            });
        }

        public Task SaveEmailAndZipCode(Customer customer)
        {
            return client.GetTable<Selrefen_Customer_Info>().InsertAsync(new Selrefen_Customer_Info
            {
                email = customer.Email,
                zip = customer.ZipCode
            });
        }

        /// <summary>
        /// The table keeps coordinates as strings; they are parsed with the invariant culture.
        /// </summary>
        static StoreInfo ToStoreInfo(Selrefen_Stores row)
        {
            // City Dover, state DE and zip 19901 give "Dover, DE 19901". double.Parse throws on a
            // null, empty or non-numeric lat or lon, and that fails GetStores as a whole.
            return new StoreInfo
            {
                Name = row.name,
                Address = row.address,
                City = row.city,
                State = row.state,
                Zip = row.zip,
                CityStateZip = row.city + ", " + row.state + " " + row.zip,
                Phone = row.phone,
                Latitude = double.Parse(row.lat, CultureInfo.InvariantCulture),
                Longitude = double.Parse(row.lon, CultureInfo.InvariantCulture),
                Days1 = row.days1,
                Hours1 = row.hours1,
                Days2 = row.days2,
                Hours2 = row.hours2,
                Days3 = row.days3,
                Hours3 = row.hours3
            };
        }
    }
}
