/*
 * Record shape for an item with a barcode, description, decimal price and an Amd_Date kept as
 * text, plus string-typed id, __createdAt, __updatedAt, __deleted and __version fields, a DateTime
 * last-update stamp and a yearless-date flag.
 */
using System;
using Microsoft.WindowsAzure.MobileServices;
using Xamarin.Forms;
using Newtonsoft.Json;


namespace Solrato
{
    public class Amd_Items
    {
        /* AMD Model */
        public string id { get; set; }

        public string __createdAt { get; set; }

        public string __updatedAt { get; set; }

        public string __deleted { get; set; }

        public string __version { get; set; }

        public string Barcode { get; set; }
        public string Description { get; set; }

        public string Amd_Date { get; set; } 


        public decimal Price { get; set; }

        public DateTime Last_Updated_On { get; set; }

        public bool AMDDateIsYearless { get; set; } 

    }
}
