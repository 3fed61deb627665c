/*
 * Main list screen for tracks: it loads them from a repository file, shows them through a
 * filterable default collection view, and opens create, edit, statistic and comparison dialogs
 * that work on the same collection. After each change made through the list (create, edit, copy,
 * delete, compare) the whole collection is written back with TrackRepository.StoreTracks. Load,
 * save-as, create, copy and delete also publish a TrackInfo carrying the track count and a message
 * on the event aggregator. The shell view model is told which file is in use so it can show it in
 * the title. The selected track drives the Can guards that Caliburn.Micro checks before running
 * the matching actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.TrackSport.Factories;
using Core.TrackSport.Model;
using Core.TrackSport.Repository;
using System.Windows.Input;
using System.Windows.Data;
using System.Diagnostics;
using System.Windows;
using Util;
using TrackSport.Properties;
using System.IO;

namespace Core.TrackSport.ViewModels
{
    public class TrackListViewModel : Screen
    {
        private WindowManager windowManager;
        /// <summary>
        /// Default view of Tracks with the search filter attached; it is null until the first
        /// filter, and while null, statistics use the full collection.
        /// </summary>
        private ICollectionView filteredView;
        private TrackRepository trackDb;
        private EventAggregator eventAggregator;
        private IShellViewModel shellViewModel;
        /// <summary>
        /// Auto property with no change notification, so code that replaces the collection raises
        /// PropertyChanged for it by hand.
        /// </summary>
        public ObservableCollection<Track> Tracks { get; set; }
        private Track selectedTrack;
        private string searchFilter;

        //used when design the UI
        public TrackListViewModel()
        {
            var trackEntry1 = TrackFactory.CreateTrack(0, "Audi Challange Århus halvmaraton 2015", "Løb - konkurrence",
                DateTime.ParseExact("06.09.2015 18:04", "dd.MM.yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture), 89.21, 21.33, 1668, 173,
                "PR på halv maraton :-)   nr 108 af 1233 deltagere,  6 i 50-54 alders klassen officiel tid 1.29.16",
                "https://results.example/Results/IndividualResult.aspx?Id=1000001", "https://workouts.example/users/1000/workouts/2000",
                "", "", 104);

            this.Tracks = new ObservableCollection<Track>();
            this.Tracks.Add(trackEntry1);
        }

        /// <summary>
        /// Opens the file stored under the LastSavedDb registry value when it names an existing
        /// file. Otherwise it shows SportTracks.xml in the user's Documents folder in the title,
        /// then calls MakeDummyTracks and LoadTracks without a file name.
        /// </summary>
        public TrackListViewModel(EventAggregator eventAggregator, IShellViewModel shellViewModel)
        {
            this.eventAggregator = eventAggregator;
            this.shellViewModel = shellViewModel;

            trackDb = new TrackRepository();

            string savedDbfileName = Registry.ReadKeyValueFromRegistry("TrackSport", "LastSavedDb");
            // If the registry read returns null, File.Exists(null) is false, so that case also
            // takes the else branch.
            if (savedDbfileName != "" && File.Exists(savedDbfileName))
            {
                shellViewModel.ShowFileNameInTitle(savedDbfileName);
                this.Tracks = trackDb.LoadTracks(savedDbfileName);
            }
            else
            {
                String dbName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "SportTracks.xml");
                shellViewModel.ShowFileNameInTitle(dbName);
                trackDb.MakeDummyTracks();
                this.Tracks = trackDb.LoadTracks();
            }
            windowManager = new WindowManager();
        }

        /// <summary>
        /// Replaces the collection and re-attaches the filter when one has been set, because the
        /// filter lives on the old collection's default view. The old collection is cleared first,
        /// which also empties it for anything still holding it.
        /// </summary>
        public async Task LoadTracksAsync(string fileName)
        { 
            this.Tracks.Clear();
            this.Tracks = this.trackDb.LoadTracks(fileName);
            if (searchFilter != null)
            {
                FilterData();
            }
            NotifyOfPropertyChange(() => this.Tracks);
            await this.UpdateStatusBarAsync(Resources.StatusBarMessageLoadTracks);
            shellViewModel.ShowFileNameInTitle(fileName);
        }

        public async Task SaveTracksAsAsync(string fileName)
        {
            if (trackDb.StoreTracks(fileName, this.Tracks))
            {
                NotifyOfPropertyChange(() => this.Tracks);
                await this.UpdateStatusBarAsync(Resources.StatusBarMessageSaveTracksAs + fileName);
                shellViewModel.ShowFileNameInTitle(fileName);
            }
        }

        /// <summary>
        /// Enter edits and Delete asks to delete, each only if its guard allows; other keys do
        /// nothing.
        /// </summary>
        public async Task AKeyWasPressedAsync(KeyEventArgs keyArgs)
        {
            if (keyArgs.Key == Key.Enter && CanEditTrack)
            {
                EditTrack();
            }
            if (keyArgs.Key == Key.Delete && CanDeleteTrack)
            {
                await DeleteTrackAsync();
            }
        }

        private async Task UpdateStatusBar(string message)
        {
            await this.UpdateStatusBarAsync(message);
        }

        /// <summary>
        /// The count is of the full collection, not of the filtered view. The message is published
        /// on the UI thread so status-bar subscribers can update controls.
        /// </summary>
        private async Task UpdateStatusBarAsync(string message)
        {
            TrackInfo trackInfo = new TrackInfo();
            trackInfo.NumberOfTracks = this.Tracks.Count();
            trackInfo.Message = message;
            await eventAggregator.PublishOnUIThreadAsync(trackInfo);
        }

        /// <summary>
        /// Every guard that depends on the selection is re-notified, so Caliburn.Micro re-checks
        /// the matching buttons.
        /// </summary>
        public Track SelectedTrack
        {
            get { return selectedTrack; }
            set
            {
                selectedTrack = value;
                NotifyOfPropertyChange(() => SelectedTrack);
                NotifyOfPropertyChange(() => CanDeleteTrack);
                NotifyOfPropertyChange(() => CanEditTrack);
                NotifyOfPropertyChange(() => CanCopyTrack);
                NotifyOfPropertyChange(() => CanShowLink);
                NotifyOfPropertyChange(() => CanShowLink2);
                NotifyOfPropertyChange(() => CanShowLink3);
            }
        }

        public string SearchFilter
        {
            get { return searchFilter; }
            set
            {
                searchFilter = value;
                NotifyOfPropertyChange(() => SearchFilter);
                FilterData();
            }
        }

        /// <summary>
        /// Takes the default view of the current Tracks instance and sets the predicate on it.
        /// Assigning Filter makes the view re-evaluate every item, so each call with a new
        /// SearchFilter refreshes the list.
        /// </summary>
        public void FilterData()
        {
            filteredView = CollectionViewSource.GetDefaultView(Tracks);
            filteredView.Filter = TrackFilter;
        }

        /// <summary>
        /// Keeps a track if the search text occurs in the string form of any listed field. Contains
        /// is ordinal and case-sensitive, numbers and dates use the current culture's formatting,
        /// null text fields are skipped, and nullable numbers with no value format as empty. An
        /// empty filter keeps every track. Example: with a period decimal separator, "21.3" keeps a
        /// track with Distance 21.33.
        /// </summary>
        private bool TrackFilter(object item)
        {
            Track track = item as Track;

            if ((track.Activity == null || !track.Activity.Contains(SearchFilter)) && !track.Date.ToString().Contains(SearchFilter)
                && !track.Distance.ToString().Contains(SearchFilter) && !track.Duration.ToString().Contains(SearchFilter)
                && !track.Placement.ToString().Contains(SearchFilter) && (track.Name == null || !track.Name.Contains(SearchFilter))
                && (track.Note == null || !track.Note.Contains(SearchFilter)) && !track.Calories.ToString().Contains(SearchFilter)
                && !track.GpsHeight.ToString().Contains(SearchFilter) && !track.AvgSpeed.ToString().Contains(SearchFilter)
                && (track.AvgSpeedMinPrKm == null || !track.AvgSpeedMinPrKm.Contains(SearchFilter)) 
                && (track.Weblink == null ||!track.Weblink.Contains(SearchFilter))
                && (track.Weblink2 == null || !track.Weblink2.Contains(SearchFilter))
                && (track.Weblink3 == null || !track.Weblink3.Contains(SearchFilter))
                && !track.Number.ToString().Contains(SearchFilter))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Ignores double clicks with no selection, the same condition as CanEditTrack.
        /// </summary>
        public void DoubleClick()
        {
            if (this.SelectedTrack != null)
            {
                EditTrack();
            }
        }

        /// <summary>
        /// The dialog appends to Tracks itself when the user saves. The collection is stored after
        /// the dialog closes whether or not a track was added, and the last item is then selected,
        /// which is the new track when one was added.
        /// </summary>
        public async Task CreateTrackAsync()
        {
            WindowManager windowManager = new WindowManager();
            var model = new TrackEditViewModel(this.Tracks);
            model.SetCreateTrackMode(true);
            await windowManager.ShowDialogAsync(model);

            if (trackDb.StoreTracks(Tracks))
            {
                this.SelectedTrack = this.Tracks.LastOrDefault();
                await UpdateStatusBarAsync(Resources.StatusBarMessageTrackCreated);
            }
            else
            {
                MessageBox.Show(Resources.TrackListViewCreateTrackErrorText, Resources.TrackListViewCreateTrackError);

            }
        }

        public bool CanEditTrack
        {
            get
            {
                return this.selectedTrack != null;
            }
        }
        /// <summary>
        /// Edit mode is set before the track is loaded, so create-mode seeding cannot overwrite
        /// SetSelectedTrack's values. The link guards are re-notified because the dialog may change
        /// the selected track's weblinks in place.
        /// </summary>
        public void EditTrack()
        {
            WindowManager windowManager = new WindowManager();
            var model = new TrackEditViewModel(this.Tracks);
            model.SetCreateTrackMode(false);
            model.SetSelectedTrack(this.SelectedTrack);
            windowManager.ShowDialogAsync(model);
            NotifyOfPropertyChange(() => CanShowLink);
            NotifyOfPropertyChange(() => CanShowLink2);
            NotifyOfPropertyChange(() => CanShowLink3);

            trackDb.StoreTracks(Tracks);
        }

        public bool CanCopyTrack
        {
            get
            {
                return this.selectedTrack != null;
            }
        }

        /// <summary>
        /// The copy gets number Tracks.Count (10 tracks give number 10) and takes every other field
        /// from the selected track; it is appended to the end. A selection is required, as
        /// CanCopyTrack enforces.
        /// </summary>
        public async Task CopyTrackAsync()
        {
            Track copyTrack = TrackFactory.CreateTrack(this.Tracks.Count, this.SelectedTrack.Name, 
                this.SelectedTrack.Activity, this.SelectedTrack.Date, this.SelectedTrack.Duration, 
                this.SelectedTrack.Distance, this.SelectedTrack.Calories, this.SelectedTrack.GpsHeight, 
                this.SelectedTrack.Note, this.SelectedTrack.Weblink, this.SelectedTrack.Weblink2,
                this.SelectedTrack.Weblink3, this.SelectedTrack.GpsTrackFile, this.SelectedTrack.Placement);

            this.Tracks.Add(copyTrack);
            if (trackDb.StoreTracks(Tracks))
            {
                await UpdateStatusBarAsync(Resources.StatusBarMessageTrackCopied);
            }
            else
            {
                MessageBox.Show(Resources.TrackListViewCreateTrackErrorText, Resources.TrackListViewCreateTrackError);

            }
        }

        public bool CanDeleteTrack
        {
            get
            {
                return this.selectedTrack != null;
            }
        }
        /// <summary>
        /// The confirmation text ends with the selected track's number; only Yes removes the track,
        /// stores the collection and updates the status bar.
        /// </summary>
        public async Task DeleteTrackAsync()
        {
            if (MessageBox.Show(Resources.TrackViewDeleteConfirmation + this.selectedTrack.Number.ToString() + "?",
                Resources.TrackViewDeleteConfirmationDialogTittle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.Tracks.Remove(this.selectedTrack);
                trackDb.StoreTracks(Tracks);
                await UpdateStatusBarAsync(Resources.StatusBarMessageTrackDeleted);
            }
        }

        public bool CanShowLink
        {
            get { return this.selectedTrack != null && this.selectedTrack.Weblink != null && this.selectedTrack.Weblink != ""; }
        }

        public void ShowLink()
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.selectedTrack.Weblink, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public bool CanShowLink2
        {
            get { return this.selectedTrack != null && this.selectedTrack.Weblink2 != null && this.selectedTrack.Weblink2 != ""; }
        }

        public void ShowLink2()
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.selectedTrack.Weblink2, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public bool CanShowLink3
        {
            get { return this.selectedTrack != null && this.selectedTrack.Weblink3 != null && this.selectedTrack.Weblink3 != ""; }
        }

        public void ShowLink3()
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = this.selectedTrack.Weblink3, UseShellExecute = true });
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.TrackSportFieldError, Resources.TrackSportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public bool CanShowStatistic
        {
            get { return true; }
        }

        /// <summary>
        /// With a filter applied, copies the visible items in view order into a new collection;
        /// otherwise returns the Tracks instance itself, so a dialog that changes it changes the
        /// list.
        /// </summary>
        private ObservableCollection<Track> MakeCollectionWithSelectedTracks()
        {
            ObservableCollection<Track> selectedTracks = new ObservableCollection<Track>();
            if (filteredView != null)
            {
                foreach (Track track in filteredView)
                {
                    selectedTracks.Add(track);
                }
            }
            else
            {
                selectedTracks = this.Tracks;
            }
            return selectedTracks;
        }

        public void ShowStatistic()
        {
            var model = new StatisticViewModel(MakeCollectionWithSelectedTracks());
            windowManager.ShowDialogAsync(model);
        }

        /// <summary>
        /// The comparison dialog also gets the repository; Tracks is stored afterwards.
        /// </summary>
        public void CompareSpeed()
        {
            var model = new CompareTimeViewModel(MakeCollectionWithSelectedTracks(), trackDb);
            windowManager.ShowDialogAsync(model);
            trackDb.StoreTracks(Tracks);
        }
    }
}
