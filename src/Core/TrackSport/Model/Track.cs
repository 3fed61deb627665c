/*
 * Holds one sport session as bindable properties, each setter storing its field and raising
 * PropertyChanged by name. Distance and Duration also feed two read-only figures, average speed
 * and pace, which are worked out again on every read, so those two setters raise those names too.
 * Duration is read as minutes.seconds and turned into whole seconds before Calc is used.
 */
using System;
using Caliburn.Micro;
using TrackSportUtil;

namespace Core.TrackSport.Model
{
    /// <summary>
    /// Every setter raises its notification even when the value is unchanged, because no setter
    /// compares the old and new values.
    /// </summary>
    public class Track : PropertyChangedBase
    {
        private int number;
        private string name;
        private string activity;
        private DateTime date;
        private double duration;
        private double distance;
        private double? calories;
        private double? gpsHeight;
        private string note;
        private string weblink;
        private string weblink2;
        private string weblink3;
        private string gpsTrackFile;
        private int placement;

        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Activity
        {
            get { return activity; }
            set
            {
                activity = value;
                NotifyOfPropertyChange(() => Activity);
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }

        public double Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                NotifyOfPropertyChange(() => Duration);
                // AvgSpeed and AvgSpeedMinPrKm have no setter, so a bound view learns they changed
                // only from these extra notifications. Distance's setter raises them too.
                NotifyOfPropertyChange(() => AvgSpeed);
                NotifyOfPropertyChange(() => AvgSpeedMinPrKm);
            }
        }

        public double Distance
        {
            get { return distance; }
            set
            {
                distance = value;
                NotifyOfPropertyChange(() => Distance);
                NotifyOfPropertyChange(() => AvgSpeed);
                NotifyOfPropertyChange(() => AvgSpeedMinPrKm);
            }
        }

        public double? Calories
        {
            get { return calories; }
            set
            {
                calories = value;
                NotifyOfPropertyChange(() => Calories);
            }
        }

        public double? GpsHeight
        {
            get { return gpsHeight; }
            set
            {
                gpsHeight = value;
                NotifyOfPropertyChange(() => GpsHeight);
            }
        }

        public string Note
        {
            get { return note; }
            set
            {
                note = value;
                NotifyOfPropertyChange(() => Note);
            }
        }

        public string Weblink
        {
            get { return weblink; }
            set
            {
                weblink = value;
                NotifyOfPropertyChange(() => Weblink);
            }
        }

        public string Weblink2
        {
            get { return weblink2; }
            set
            {
                weblink2 = value;
                NotifyOfPropertyChange(() => Weblink2);
            }
        }

        public string Weblink3
        {
            get { return weblink3; }
            set
            {
                weblink3 = value;
                NotifyOfPropertyChange(() => Weblink3);
            }
        }

        public string GpsTrackFile
        {
            get { return gpsTrackFile; }
            set
            {
                gpsTrackFile = value;
                NotifyOfPropertyChange(() => GpsTrackFile);
            }
        }

        public int Placement
        {
            get { return placement; }
            set
            {
                placement = value;
                NotifyOfPropertyChange(() => Placement);
            }
        }

        public double? AvgSpeed
        {
            get
            {
                // Gives null while either figure is zero or negative, for example on a new track
                // with no distance yet.
                if (Distance > 0 && Duration > 0)
                {
                    // Gives kilometres per hour: 21.33 km in 89.21 (5361 s) gives 76788 / 5361 ≈
                    // 14.323, rounded to 14.32. The left side is a double, so the int seconds
                    // divide as a double.
                    return Math.Round((3600 * Distance) / DurationInSeconds(), 2);
                }
                return null;
            }
        }

        public string AvgSpeedMinPrKm
        {
            get
            {
                if (Distance > 0 && Duration > 0)
                {
                    // TimeSpan.ToString gives hh:mm:ss and Substring(3) drops the hours: 5361 s
                    // over 21.33 km is 251 s, which is "00:04:11" and is shown as "04:11".
                    return CalcPace(Distance, DurationInSeconds()).ToString().Substring(3);
                }
                return null;
            }
        }

        /// <summary>
        /// Passes straight through to Calc.CalcPace, which rounds seconds per km to whole seconds.
        /// It reads no state of this track.
        /// </summary>
        public TimeSpan CalcPace(double distance, double seconds)
        {
            return Calc.CalcPace(distance, seconds);
        }

        // Duration is minutes.seconds, e.g. 89.21
        private int DurationInSeconds()
        {
            int minute = (int)Duration;
            // Round is needed because (89.21 - 89) * 100 comes out just under 21 in double
            // arithmetic, and a plain cast would give 20. A seconds part of 60 or more is not
            // checked, so 30.75 counts as 1800 + 75 = 1875 s.
            int sec = (int)Math.Round((Duration - minute) * 100);
            return minute * 60 + sec;
        }
    }
}
