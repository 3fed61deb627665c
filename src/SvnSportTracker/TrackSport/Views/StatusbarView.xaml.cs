/*
 * Code-behind for the status bar view; it only loads the XAML layout.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class StatusbarView : UserControl
   {
      public StatusbarView()
      {
         InitializeComponent();
      }
   }
}
