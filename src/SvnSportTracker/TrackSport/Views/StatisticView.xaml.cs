/*
 * Code-behind of the statistics control; InitializeComponent loads its markup.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class StatisticView : UserControl
   {
      public StatisticView()
      {
         InitializeComponent();
      }
   }
}
