/*
 * Code-behind of the license control; InitializeComponent loads its XAML.
 */
namespace Core.TrackSport.Views
{
   using System.Windows.Controls;

   public partial class LicenseView : UserControl
   {
      public LicenseView()
      {
         InitializeComponent();
      }
   }
}
