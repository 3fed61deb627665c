/*
 * Toolbar actions: open and save track files through the track list view model, open two web
 * pages, and show the license and about dialogs. File dialogs start in My Documents and allow XML
 * only. A cancelled dialog does nothing.
 */
namespace Core.TrackSport.ViewModels
{
   using System;
   using System.Diagnostics;
   using Core.TrackSport.Repository;
   using Microsoft.Win32;
   using Caliburn.Micro;
   using Unity;
   using System.Threading.Tasks;

   public class ToolbarViewModel : Screen
   {
      private TrackListViewModel trackListViewModel;
      private IUnityContainer container;

      public ToolbarViewModel(TrackListViewModel trackListViewModel, IUnityContainer container)
      {
         this.trackListViewModel = trackListViewModel;
         this.container = container;
      }

      public void ShowGoogleMaps()
      {
         // UseShellExecute lets the shell open the URL in the default browser rather than trying
         // to start it as a program.
         ProcessStartInfo psi = new ProcessStartInfo();
         psi.UseShellExecute = true;
         psi.FileName = "http://maps.google.dk/maps";
         Process.Start(psi);
      }

      public async Task OpenAsync()
      {
         OpenFileDialog dlg = new OpenFileDialog();
         dlg.Multiselect = false;
         dlg.Filter = "XML files|*.xml";
         dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
         // ShowDialog returns null or false when the user cancels, so only an explicit true loads
         // the file.
         bool? result = dlg.ShowDialog();
         if (result == true)
         {
            await this.trackListViewModel.LoadTracksAsync(dlg.FileName);
         }
      }

      public async Task SaveAsAsync()
      {
         SaveFileDialog dlg = new SaveFileDialog();
         dlg.Filter = "XML files|*.xml";
         // Proposes "TrackSport" as the default name; the XML filter supplies the extension.
         dlg.FileName = "TrackSport";
         dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
         bool? result = dlg.ShowDialog();
         if (result == true)
         {
            await this.trackListViewModel.SaveTracksAsAsync(dlg.FileName);
         }
      }

      public void ShowGarmin()
      {
         ProcessStartInfo psi = new ProcessStartInfo();
         psi.UseShellExecute = true;
         psi.FileName = "http://connect.garmin.com/";
         Process.Start(psi);
      }

      public void License()
      {
         var wm = new WindowManager();

         LicenseViewModel vm = new LicenseViewModel();
            
         // The dialog task is not awaited, so this method returns while the license window is
         // open.
         wm.ShowDialogAsync(vm);
      }

      public void AboutTrackSport()
      {
         var wm = new WindowManager();

         AboutTrackSportViewModel vm = new AboutTrackSportViewModel();

         wm.ShowDialogAsync(vm);
      }
   }
}
