/*
 * Lists the filtered tracks for comparison and opens an edit dialog for the track the user picks.
 * The constructor keeps the caller's collection itself rather than a copy, and passes that same
 * collection to the edit view model, so both work on one list.
 */
namespace Core.TrackSport.ViewModels
{
   using Core.TrackSport.Model;
   using Core.TrackSport.Repository;
   using Core.TrackSport.UiUtil.Dialog;
   using System.Collections.ObjectModel;
   using Caliburn.Micro;
   using global::TrackSport.Properties;

   public class CompareTimeViewModel : DialogBaseViewModel
   {
      public ObservableCollection<Track> Tracks { get; set; }

      private TrackRepository trackDb;
      private Track selectedTrack;

      public CompareTimeViewModel(ObservableCollection<Track> filteredTracks, TrackRepository trackDb)
      {
         this.Tracks = filteredTracks;

         this.trackDb = trackDb;
         this.DisplayName = Resources.CompareSpeedBarChartTitle;
      }


      public Track SelectedTrack
      {
         get
         {
            return this.selectedTrack;
         }

         // Picking a track raises the CanEditTrack change and then opens the edit dialog at once,
         // so a selection acts as the edit command. The dialog is started with ShowDialogAsync and
         // not awaited, so the setter returns while the dialog is still open.
         set
         {
            this.selectedTrack = value;
            this.NotifyOfPropertyChange(() => this.CanEditTrack);
            this.EditTrack();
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
      /// A new window manager and edit view model are built on each call. Edit mode is set before
      /// the selected track is handed over.
      /// </summary>
      public void EditTrack()
      {
         var wm = new WindowManager();

         TrackEditViewModel vm = new TrackEditViewModel(this.Tracks);
         vm.SetCreateTrackMode(false);

         vm.SetSelectedTrack(this.SelectedTrack);

         wm.ShowDialogAsync(vm);
      }
   }
}
