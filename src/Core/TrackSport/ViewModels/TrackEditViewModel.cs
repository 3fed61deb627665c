/*
 * Backing model for a dialog that either creates a new track or edits an existing one, working on
 * a collection shared with the caller. The caller calls SetCreateTrackMode and, in edit mode,
 * SetSelectedTrack, which copies the track's fields into bindable properties; the dialog edits
 * only these copies. SaveTrack then either builds a new track and appends it to the shared
 * collection, or writes the copies back into the selected track, and closes the dialog. Average
 * speed and pace are computed on read from Distance and Duration, whose setters notify those
 * derived properties and the save guard.
 */
using Core.TrackSport.Factories;
using Core.TrackSport.Model;
using Core.TrackSport.UiUtil.Dialog;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using TrackSport.Properties;
using TrackSportUtil;

namespace Core.TrackSport.ViewModels
{
    public class TrackEditViewModel : DialogBaseViewModel
    {
        /// <summary>
        /// Track being edited; it stays null in create mode, which keeps the link guards false.
        /// </summary>
        private Track selectedTrack;
        /// <summary>
        /// Collection owned by the caller; new tracks are appended to it, and its count supplies
        /// the next number.
        /// </summary>
        private ObservableCollection<Track> tracks;
        private bool createTrack;
        private int number;
        private string name;
        private string selectedActivity;
        private DateTime date;
        private double duration;
        private double distance;
        private double? avgSpeed;
        private string avgSpeedMinPrKm = null;
        private double? calories;
        private double? gpsHeight;
        private string note;
        private string weblink;
        private string weblink2;
        private string weblink3;
        private string gpsTrackFile;
        private int placement;

        public TrackEditViewModel(ObservableCollection<Track> tracks)
        {
            this.tracks = tracks;
        }

        /// <summary>
        /// Copies each field of the given track into the matching property, so changes stay in the
        /// dialog until SaveTrack calls EditTrack. The track must not be null.
        /// </summary>
        public void SetSelectedTrack(Track selectedTrack)
        {
            this.selectedTrack = selectedTrack;
            this.Number = selectedTrack.Number;
            this.TrackName = selectedTrack.Name;
            this.SelectedActivity = selectedTrack.Activity;
            this.Distance = selectedTrack.Distance;
            this.Duration = selectedTrack.Duration;
            this.Calories = selectedTrack.Calories;
            this.GpsHeight = selectedTrack.GpsHeight;
            this.Note = selectedTrack.Note;
            this.Weblink = selectedTrack.Weblink;
            this.Weblink2 = selectedTrack.Weblink2;
            this.Weblink3 = selectedTrack.Weblink3;
            this.Date = selectedTrack.Date;
            this.GpsTrackFile = selectedTrack.GpsTrackFile;
            this.Placement = selectedTrack.Placement;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }

        private void InitCreateTrack()
        {
            // The number equals the count before the new track is added, so 4 existing tracks give
            // number 4.
            this.Number = tracks.Count;
            this.Date = DateTime.Now;
        }

        /// <summary>
        /// Call this before SetSelectedTrack: create mode seeds Number and Date, and a later
        /// SetSelectedTrack would overwrite them.
        /// </summary>
        public void SetCreateTrackMode(bool create)
        {
            this.CreateTrack = create;
        }

        /// <summary>
        /// Setting this picks the window title from resources and, in create mode, seeds Number and
        /// Date; it also refreshes the save guard.
        /// </summary>
        private bool CreateTrack
        {
            get { return createTrack; }
            set
            {
                createTrack = value;
                if (createTrack)
                {
                    InitCreateTrack();
                    DisplayName = Resources.TrackEditViewModelNameCreate;
                }
                else
                {
                    DisplayName = Resources.TrackEditViewModelNameEdit;
                }

                NotifyOfPropertyChange(() => CanSaveTrack);
            }
        }

        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }

        public string TrackName
        {
            get { return name; }
            set
            {
                name = value;
                NotifyOfPropertyChange(() => TrackName);
            }
        }

        /// <summary>
        /// The choices for the activity list come from Activities.ActivityItems on each read.
        /// </summary>
        public List<string> Activity
        {
            get
            {
                return Activities.ActivityItems();
            }
        }

        public String SelectedActivity
        {
            get { return selectedActivity; }
            set
            {
                selectedActivity = value;
                NotifyOfPropertyChange(() => SelectedActivity);
                NotifyOfPropertyChange(() => CanSaveTrack);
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
        /// <summary>
        /// AvgSpeed and AvgSpeedMinPrKm read the whole part as minutes and the two decimals as
        /// seconds, so 89.21 means 89 min 21 s. The equality check stops repeated notifications.
        /// </summary>
        public double Duration
        {
            get { return duration; }
            set
            {
                if (duration != value)
                {
                    duration = value;
                    NotifyOfPropertyChange(() => Duration);
                    NotifyOfPropertyChange(() => AvgSpeed);
                    NotifyOfPropertyChange(() => AvgSpeedMinPrKm);
                    NotifyOfPropertyChange(() => CanSaveTrack);
                }
            }
        }

        public double Distance
        {
            get { return distance; }
            set
            {
                if (distance != value)
                {
                    distance = value;
                    NotifyOfPropertyChange(() => Distance);
                    NotifyOfPropertyChange(() => AvgSpeed);
                    NotifyOfPropertyChange(() => AvgSpeedMinPrKm);
                    NotifyOfPropertyChange(() => CanSaveTrack);
                }
            }
        }

        /// <summary>
        /// Null unless Distance and Duration are both positive. Example: Distance 21.33 and
        /// Duration 89.21 give 89*60+21 = 5361 s, and 3600*21.33/5361 ≈ 14.32 distance units per
        /// hour, rounded to two decimals.
        /// </summary>
        public double? AvgSpeed
        {
            get 
            {
                if (this.Distance > 0 && this.Duration > 0)
                {
                    int minute = (int) this.Duration;

                    // Rounding removes floating-point error in the fraction, since 0.21*100 may
                    // come out slightly off 21.
                    int sec = (int)Math.Round((this.Duration - minute) * 100);

                    return Math.Round((3600 * this.Distance) / (minute * 60 + sec), 2);
                }
                return null;
            }
            set 
            { 
                avgSpeed = value;
                NotifyOfPropertyChange(() => AvgSpeed);
            }
        }

        /// <summary>
        /// Uses the same minute/second split as AvgSpeed and passes the total seconds to
        /// Calc.CalcPace; the result's string form loses its first three characters. Null unless
        /// Distance and Duration are both positive.
        /// </summary>
        public string AvgSpeedMinPrKm
        {
            get
            {
                if (this.Distance > 0 && this.Duration > 0)
                {
                    int minute = (int)this.Duration;

                    int sec = (int)Math.Round((this.Duration - minute) * 100);

                    TimeSpan totalTimeSpend = new TimeSpan(0, minute, sec);
                    return Calc.CalcPace(this.Distance, totalTimeSpend.TotalSeconds).ToString().Substring(3);
                }
                return null;
            }
            set
            {
                avgSpeedMinPrKm = value;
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

        /// <summary>
        /// Caliburn.Micro uses this as the guard for SaveTrack: saving needs a non-blank activity
        /// and a positive distance and duration. The properties it depends on notify it when they
        /// change.
        /// </summary>
        public bool CanSaveTrack
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.SelectedActivity) && Distance > 0 && Duration > 0;
            }
        }

        /// <summary>
        /// Branches on the mode set through SetCreateTrackMode, then asks the screen to close.
        /// </summary>
        public void SaveTrack()
        {
            if (createTrack)
            {
                CreateNewTrack();
            }
            else
            {
                EditTrack();
            }
            
            this.TryCloseAsync();
        }

        /// <summary>
        /// Writes every edited property back into the same Track instance the caller holds, so the
        /// change shows in the caller's collection without replacing the item.
        /// </summary>
        private void EditTrack()
        {
            this.selectedTrack.Activity = this.SelectedActivity;
            this.selectedTrack.Date = this.Date;
            this.selectedTrack.Distance = this.Distance;
            this.selectedTrack.Duration = this.Duration;
            this.selectedTrack.Calories = this.Calories;
            this.selectedTrack.GpsHeight = this.GpsHeight;
            this.selectedTrack.Name = this.TrackName;
            this.selectedTrack.Note = this.Note;
            this.selectedTrack.Number = this.Number;
            this.selectedTrack.Weblink = this.Weblink;
            this.selectedTrack.Weblink2 = this.Weblink2;
            this.selectedTrack.Weblink3 = this.Weblink3;
            this.selectedTrack.GpsTrackFile = this.GpsTrackFile;
            this.selectedTrack.Placement = this.Placement;
        }

        /// <summary>
        /// Builds the track through TrackFactory and appends it to the shared collection, where the
        /// caller sees it after the dialog closes.
        /// </summary>
        private void CreateNewTrack()
        {
            Track newTrack = TrackFactory.CreateTrack(this.Number, this.TrackName, this.SelectedActivity, this.Date, this.Duration, this.Distance,
                this.Calories, this.GpsHeight, this.Note, this.Weblink, this.Weblink2, this.Weblink3, this.GpsTrackFile, this.Placement);
            tracks.Add(newTrack);
        }

        /// <summary>
        /// Reads the link saved on the track, while ShowLink opens the edited Weblink value; with
        /// no track, as in create mode, it is false.
        /// </summary>
        public bool CanShowLink
        {
            get { return selectedTrack != null && selectedTrack.Weblink != null && selectedTrack.Weblink != ""; }
        }

        public void ShowLink()
        {
            try
            {
                // With UseShellExecute the shell opens the text with its default handler, such as
                // a browser for a web address; any failure shows a warning instead of throwing.
                Process.Start(new ProcessStartInfo { FileName = this.Weblink, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public bool CanShowLink2
        {
            get { return selectedTrack != null && selectedTrack.Weblink2 != null && selectedTrack.Weblink2 != ""; }
        }

        public void ShowLink2()
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.Weblink2, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public bool CanShowLink3
        {
            get { return selectedTrack != null && selectedTrack.Weblink3 != null && selectedTrack.Weblink3 != ""; }
        }

        public void ShowLink3()
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.Weblink3, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Lets the user pick a .gpx or .tcx file; only a confirmed choice (ShowDialog returning
        /// true) replaces GpsTrackFile, so cancelling keeps the old path.
        /// </summary>
        public void BrowseGpsTrack()
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.DefaultExt = ".gpx";
            // Filter on both tcx and gpx files
            openFileDlg.Filter = "GPS files (*.gpx,*.tcx)|*.gpx;*.tcx";
            bool? result = openFileDlg.ShowDialog();

            if (result == true)
            {
                GpsTrackFile = openFileDlg.FileName;
            }
        }
    }
}
