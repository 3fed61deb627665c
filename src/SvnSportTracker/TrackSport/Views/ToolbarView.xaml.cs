/*
 * Code-behind for the toolbar view; it only loads the XAML layout.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class ToolbarView : UserControl
   {
      public ToolbarView()
      {
         InitializeComponent();
      }
   }
}
