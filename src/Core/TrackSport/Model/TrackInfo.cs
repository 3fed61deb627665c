/*
 * Holds a track count and a message text, with no logic.
 */
namespace Core.TrackSport.Model
{
    public class TrackInfo
    {
        public int NumberOfTracks { get; set; }

        public string Message { get; set; }
    }
}
