/*
 * Record of one store: name, address, phone, coordinates and three days and hours string pairs,
 * plus id, timestamp, deleted and version strings.
 */
namespace Solrato
{
    public class Selrefen_Stores
    {
        public string id { get; set; }
        public string __createdAt { get; set; }
        public string __updatedAt { get; set; }
        public string __deleted { get; set; }
        public string __version { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string phone { get; set; }
        /// <summary>
        /// Latitude and longitude are strings, so any distance calculation must parse them first.
        /// </summary>
        public string lat { get; set; }
        public string lon { get; set; }
        public string days1 { get; set; }
        public string hours1 { get; set; }
        public string days2 { get; set; }
        public string hours2 { get; set; }
        public string days3 { get; set; }
        public string hours3 { get; set; }
    }
}
