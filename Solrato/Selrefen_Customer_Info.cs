/*
 * Record for a customer's email and zip code, with id, timestamp, deleted and version fields held
 * as strings.
 */
namespace Solrato
{
    public class Selrefen_Customer_Info
    {
        public string id { get; set; }
        public string __createdAt { get; set; }
        public string __updatedAt { get; set; }
        public string __deleted { get; set; }
        public string __version { get; set; }
        public string email { get; set; }
        public string zip { get; set; }
    }
}
