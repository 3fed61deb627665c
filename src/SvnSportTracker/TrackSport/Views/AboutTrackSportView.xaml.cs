/*
 * Code-behind of the about control; InitializeComponent loads its XAML markup.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class AboutTrackSportView : UserControl
   {
      public AboutTrackSportView()
      {
         InitializeComponent();
      }
   }
}
