/*
 * Record holding a weekend ad as raw bytes, with id, timestamp, deleted and version strings.
 */
namespace Solrato
{
    public class Selrefen_Weekend_Specials
    {
        public string id { get; set; }
        public string __createdAt { get; set; }
        public string __updatedAt { get; set; }
        public string __deleted { get; set; }
        public string __version { get; set; }
        public byte[] weekend_ad { get; set; }
    }
}
