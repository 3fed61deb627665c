/*
 * The main window's code-behind. WindowManager shows this Window directly instead of wrapping it.
 */
namespace Core.TrackSport.Views
{
   using System.Windows;

   public partial class ShellView : Window
   {
      public ShellView()
      {
         InitializeComponent();
      }
   }
}
