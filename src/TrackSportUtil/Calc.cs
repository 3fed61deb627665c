using System;

namespace TrackSportUtil
{
    public static class Calc
    {
        /// <summary>
        /// The time per km, in whole seconds.
        /// </summary>
        public static TimeSpan CalcPace(double distanceKm, double seconds)
        {
            return TimeSpan.FromSeconds(Math.Round(seconds / distanceKm));
        }
    }
}
