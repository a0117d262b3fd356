/*
 * Declares the async cloud operations: item lookup by barcode, listing stores and fetching one by
 * name, logging a scan with device details, and saving a customer's signup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solrato
{
    public interface IAzureDataStore
    {
        Task<Amd_Items> GetItem(string barcode);
        Task<List<StoreInfo>> GetStores();
        Task<StoreInfo> GetStoreDetails(string StoreName);
        Task SaveBarcode(
            string barcode,
            bool itemFoundOnCloud,
            string make,
            string model,
            string OSVersion,
            string appVersion);
        Task SaveEmailAndZipCode(Customer customer);

    }
}
