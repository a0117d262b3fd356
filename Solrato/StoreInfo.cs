/*
 * Data holder for one store: address parts, contact, three day/hour pairs, coordinates and
 * distance. The listing cells bind Name, Address, City, State, Zip, Phone and DistanceInMiles by
 * name, so renaming these properties leaves those labels blank.
 */
namespace Solrato
{
    public class StoreInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string CityStateZip { get; set; }


        public string Phone { get; set; }

        public string Hours { get; set; }

        public string Image { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Days1 { get; set; }

        public string Hours1 { get; set; }

        public string Days2 { get; set; }

        public string Hours2 { get; set; }

        public string Days3 { get; set; }

        public string Hours3 { get; set; }

        /// <summary>
        /// Numeric distance; the cells show the DistanceInMiles text instead.
        /// </summary>
        public double Distance { get; set; }

        public string DistanceInMiles { get; set; }

        public string StreetViewCoord { get; set; }
    }

}
