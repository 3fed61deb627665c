namespace Core.TrackSport.Views
{
   using System.Globalization;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;
   using System.Windows.Media;
   using Core.TrackSport.ViewModels;

   public partial class TrackListView : UserControl
   {
      public TrackListView()
      {
         this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
         InitializeComponent();
      }

      private void TracksMouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
         ((TrackListViewModel)this.DataContext).DoubleClick();
      }

      // The grid handles Enter itself, so its key press is taken on the way in.
      private async void TracksPreviewKeyDown(object sender, KeyEventArgs e)
      {
         await ((TrackListViewModel)this.DataContext).AKeyWasPressedAsync(e);
      }

      private void PrintTracks(object sender, RoutedEventArgs e)
      {
         // Create the print dialog object and set options
         PrintDialog pDialog = new PrintDialog();

         pDialog.UserPageRangeEnabled = true;

         // Display the dialog. This returns true if the user presses the Print button.
         bool? printDialogResult = pDialog.ShowDialog();
         if (printDialogResult == true)
         {
            Transform originalScale;
            Brush originalBackground;
            Brush originalForeground;
            Brush originalRowBackground;
            Brush originalAlternatingRowBackground;
            SaveOldSettings(this.Tracks, out originalBackground, out originalForeground, out originalRowBackground, out originalAlternatingRowBackground, out originalScale);

            System.Printing.PrintCapabilities printCapabilities
                = pDialog.PrintQueue.GetPrintCapabilities(pDialog.PrintTicket);

            // Get the scale factors needed for full page and then make it fit nicely.
            double scale = System.Math.Min(
                printCapabilities.PageImageableArea.ExtentWidth / this.ActualWidth,
                printCapabilities.PageImageableArea.ExtentHeight / this.ActualHeight);

            this.Tracks.LayoutTransform = new ScaleTransform(scale, scale);

            // Get the size with which layout would apply and update the control.
            Size sz = new Size(printCapabilities.PageImageableArea.ExtentWidth,
                printCapabilities.PageImageableArea.ExtentHeight);
            this.Tracks.Measure(sz);
            this.Tracks.Arrange(new Rect(new Point(printCapabilities.PageImageableArea.OriginWidth,
                printCapabilities.PageImageableArea.OriginHeight), sz));

            // Send printed information to printer.
            pDialog.PrintVisual(this.Tracks, "Printing Tracks...");

            RestoreSettings(this.Tracks, originalBackground, originalForeground, originalRowBackground, originalAlternatingRowBackground, originalScale);
         }
      }

      /// <summary>
      /// Save relevant settings
      /// </summary>
      /// <param name="control">The grid printed</param>
      /// <param name="originalBackground">Hold the background color after this call</param>
      /// <param name="originalForeground">Hold the foreground color after this call</param>
      /// <param name="originalRowBackground">Hold the datagrid rowbackground color after this call</param>
      /// <param name="originalAlternatingRowBackground">Hold datagrid AlternatingRowBackground color after this call</param>
      /// <param name="originalScale">Hold dataframe transform after this call</param>
      private void SaveOldSettings(DataGrid control, out Brush originalBackground, out Brush originalForeground, out Brush originalRowBackground, out Brush originalAlternatingRowBackground, out Transform originalScale)
      {
         originalScale = control.LayoutTransform;   // On-screen layout transform (zoom)
         originalBackground = control.Background;
         originalRowBackground = control.RowBackground;
         originalForeground = control.Foreground;
         originalAlternatingRowBackground = control.AlternatingRowBackground;

         control.Background = Brushes.White;
         control.Foreground = Brushes.Black;
         control.UpdateLayout();
      }

      /// <summary>
      /// Restore oldsettings.
      /// </summary>
      /// <param name="control">The grid printed</param>
      /// <param name="originalBackground">The background color to restore</param>
      /// <param name="originalForeground">The foreground color to restore</param>
      /// <param name="originalRowBackground">The saved datagrid rowbackground color</param>
      /// <param name="originalAlternatingRowBackground">The saved datagrid AlternatingRowBackground color</param>
      /// <param name="originalScale">The layout transform to restore</param>
      private void RestoreSettings(DataGrid control, Brush originalBackground, Brush originalForeground, Brush originalRowBackground, Brush originalAlternatingRowBackground, Transform originalScale)
      {
         control.LayoutTransform = originalScale;   // On-screen layout transform (zoom)
         control.Background = originalBackground;
         control.Foreground = originalForeground;

         control.UpdateLayout();
      }
   }
}
