namespace TrackSport
{
   using System.Windows;
   using Caliburn.Micro;
   using Core.TrackSport.ViewModels;

   public partial class App : Application
   {
      private void ApplicationStartup(object sender, StartupEventArgs e)
      {
         // Keeps "89." as typed in a box that updates its number as the user types.
         FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;

         new WindowManager().ShowWindowAsync(new ShellViewModel());
      }
   }
}
