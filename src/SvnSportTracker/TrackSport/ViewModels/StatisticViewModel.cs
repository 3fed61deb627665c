/// <summary>
/// View model for calculating and showing statistic
/// </summary>

namespace Core.TrackSport.ViewModels
{
   using System;
   using Core.TrackSport.Model;
   using Core.TrackSport.UiUtil.Dialog;
   using System.Collections.ObjectModel;
   using global::TrackSport.Properties;

   /// <summary>
   /// All figures are computed once in the constructor from the tracks passed in and then exposed
   /// read-only. Later changes to the collection are not reflected.
   /// </summary>
   public class StatisticViewModel : DialogBaseViewModel
   {
      private Track calcTrack;

      private readonly int numberOfTracks;
      private readonly double duration;
      private readonly double totalDuration;
      private readonly double distance;
      private readonly double totalDistance;
      private readonly double avgSpeed;
      private readonly double calories;
      private readonly double totalCalories;
      private readonly double gpsHeight;
      private readonly double totalHeight;
      private ObservableCollection<Track> filteredTracks;

      public StatisticViewModel(ObservableCollection<Track> filteredTracks)
      {
         this.calcTrack = new Track();
         this.DisplayName = Resources.StatisticDialogTitle;

         this.filteredTracks = filteredTracks;

         // With an empty collection the sums stay 0 and each division below is 0/0, which leaves
         // the averages as NaN.
         this.numberOfTracks = this.filteredTracks.Count;

         foreach (Track track in this.filteredTracks)
         {
            this.duration += track.Duration;
            this.distance += track.Distance;
            // Tracks missing speed, height or calories add 0 but still count in the divisor. Two
            // tracks with calories 500 and none average to 250. AvgSpeed is a plain mean of each
            // track's average, not weighted by distance.
            this.avgSpeed += track.AvgSpeed.HasValue ? (double)track.AvgSpeed : 0;
            this.gpsHeight += track.GpsHeight.HasValue ? (double)track.GpsHeight : 0;
            this.calories += track.Calories.HasValue ? (double)track.Calories : 0;
         }

         // The sums are copied into the totals before the divisions below turn the running fields
         // into per-track averages. Swapping this order would make the totals into averages.
         this.totalDistance = this.distance;
         this.totalDuration = this.duration;
         this.totalCalories = this.calories;
         this.totalHeight = this.gpsHeight;

         this.duration /= filteredTracks.Count;
         this.distance /= filteredTracks.Count;
         this.avgSpeed /= filteredTracks.Count;
         this.gpsHeight /= filteredTracks.Count;
         this.calories /= filteredTracks.Count;
      }

      public int NumberOfTracks
      {
         get
         {
            return this.numberOfTracks;
         }
      }

      public double Duration
      {
         get
         {
            return this.duration;
         }
      }

      public double TotalDuration
      {
         get
         {
            // Returns the summed duration divided by 60, while Duration returns the per-track
            // average undivided.
            return this.totalDuration / 60;
         }
      }

      public double Distance
      {
         get
         {
            return this.distance;
         }
      }

      public double TotalDistance
      {
         get
         {
            return this.totalDistance;
         }
      }

      public double AvgSpeed
      {
         get
         {
            return this.avgSpeed;
         }
      }

      public string AvgSpeedMinPrKm
      {
         get
         {
            if (this.Distance > 0 & this.Duration > 0)
            {
               // The average duration is read as minutes with the decimals as seconds. For
               // example, 42.3 gives 42 min and round(0.29999…·100)=30 s, so 2550 s. A fraction
               // such as .75 gives 75 s, and TimeSpan carries it into 43:15.
               int minute = (int)this.Duration;
               int sec = (int)Math.Round((this.Duration - minute) * 100);
               TimeSpan ts = new TimeSpan(0, minute, sec);

               // The pace comes from the track's CalcPace for the average distance and those
               // seconds. The first three characters of its text are dropped.
               return this.calcTrack.CalcPace(this.Distance, ts.TotalSeconds).ToString().Substring(3);
            }
            else
            {
               return null;
            }

         }
      }

      public double? Calories
      {
         get
         {
            return this.calories;
         }
      }

      public double? TotalCalories
      {
         get
         {
            return this.totalCalories;
         }
      }

      public double? GpsHeight
      {
         get
         {
            return this.gpsHeight;
         }
      }

      public double TotalHeight
      {
         get
         {
            return this.totalHeight;
         }
      }
   }
}
