/*
 * Gives the fixed activity names a track can have, as a new list on each call.
 */
using System.Collections.Generic;

namespace TrackSportUtil
{
    public static class Activities
    {
        public static List<string> ActivityItems()
        {
            return new List<string> { "Løb", "Løb - konkurrence", "Cykling", "Cykling - konkurrence", "Svømning", "Gang", "Andet" };
        }
    }
}
