/*
 * Builds a Track from all of its fields in one call, as the repository's sample tracks and the
 * tests do. Duration is passed in minutes.seconds form, so 89.21 means 89 min 21 s, and it is not
 * converted here.
 */
using System;
using Core.TrackSport.Model;

namespace Core.TrackSport.Factories
{
    public static class TrackFactory
    {
        public static Track CreateTrack(int number, string name, string activity, DateTime date, double duration, double distance,
            double? calories, double? gpsHeight, string note, string weblink, string weblink2, string weblink3, string gpsTrackFile, int placement)
        {
            // The object initializer runs each property setter, so each one raises
            // PropertyChanged, but no handler is attached yet on a new object.
            return new Track
            {
                Number = number,
                Name = name,
                Activity = activity,
                Date = date,
                Duration = duration,
                Distance = distance,
                Calories = calories,
                GpsHeight = gpsHeight,
                Note = note,
                Weblink = weblink,
                Weblink2 = weblink2,
                Weblink3 = weblink3,
                GpsTrackFile = gpsTrackFile,
                Placement = placement
            };
        }
    }
}
