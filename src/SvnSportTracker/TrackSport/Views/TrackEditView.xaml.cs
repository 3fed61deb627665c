namespace Core.TrackSport.Views
{
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Media;

   public partial class TrackEditView : UserControl
   {
      public TrackEditView()
      {
         this.InitializeComponent();
        
      }

      private void Print(object sender, RoutedEventArgs e)
      {
         // Create the print dialog object
         PrintDialog pDialog = new PrintDialog();

         // Display the dialog. This returns true if the user presses the Print button.
         bool? printDialogResult = pDialog.ShowDialog();
         if (printDialogResult == true)
         {
            var originalScale = this.LayoutTransform;
            var originalBackground = this.Background;
            this.Background = Brushes.White;

            System.Printing.PrintCapabilities printCapabilities
                = pDialog.PrintQueue.GetPrintCapabilities(pDialog.PrintTicket);

            // Get the scale factors needed for full page and then make it fit nicely.
            double scale = System.Math.Min(
                printCapabilities.PageImageableArea.ExtentWidth / this.ActualWidth,
                printCapabilities.PageImageableArea.ExtentHeight / this.ActualHeight);

            this.LayoutTransform = new ScaleTransform(scale, scale);

            // Get the size with which layout would apply and update the control.
            Size sz = new Size(printCapabilities.PageImageableArea.ExtentWidth,
                printCapabilities.PageImageableArea.ExtentHeight);
            this.Measure(sz);
            this.Arrange(new Rect(new Point(printCapabilities.PageImageableArea.OriginWidth,
                printCapabilities.PageImageableArea.OriginHeight), sz));

            // Send printed information to printer.
            pDialog.PrintVisual(this, "TrackSport Print...");

            this.LayoutTransform = originalScale;
            this.Background = originalBackground;
            this.UpdateLayout();
         }
      }
   }
}
