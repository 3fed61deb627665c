/*
 * Code-behind of the compare-time control; InitializeComponent loads its markup.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class CompareTimeView : UserControl
   {
      public CompareTimeView()
      {
         InitializeComponent();
      }
   }
}
