/*
 * Backs the About dialog: a dialog view model with its close button hidden and a localized window
 * title.
 */
namespace Core.TrackSport.ViewModels
{
   using Core.TrackSport.UiUtil.Dialog;
   using global::TrackSport.Properties;

   public class AboutTrackSportViewModel : DialogBaseViewModel
   {
      public AboutTrackSportViewModel()
      {
         ShowCloseButton = false;
         this.DisplayName = Resources.AboutTitle;
      }
   }
}
