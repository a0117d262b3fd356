/*
 * Record of one barcode scan: the code, whether the item was found, and device make, model, OS and
 * app versions, matching IAzureDataStore.SaveBarcode's arguments plus a scan date.
 */
using System;

namespace Solrato
{
    public class Selrefen_Scanned_Items
    {
        public string id { get; set; }
        public string __createdAt { get; set; }
        public string __updatedAt { get; set; }
        public string __deleted { get; set; }
        public string __version { get; set; }
        public string barcode { get; set; }
        public bool item_found { get; set; }
        public string make { get; set; }
        public string model { get; set; }
        public string app_version { get; set; }
        public DateTime date_scanned { get; set; }
        public string os_version { get; set; }
    }
}
