/*
 * Holds one item record: a barcode with its description, a date kept as text, a decimal price, an
 * update timestamp and service bookkeeping fields.
 */
using System;

namespace Solrato
{
    public class Amd_Data
    {
		public string id { get; set; }
		public string __createdAt { get; set; }
		public string __updatedAt { get; set; }
		public string __deleted { get; set; }
		public string __version { get; set; }
		public string Barcode { get; set; }
        public string Description { get; set; }
		public string AmdDate { get; set; }
		public decimal Price { get; set; }
		public DateTime Last_Updated_On { get; set; }
    }
}
