/*
 * Builds the main window's view model and wires its parts together. One event aggregator is
 * created here and shared by the status bar and the track list, so TrackInfo messages published on
 * it reach the status bar. The toolbar gets the track list view model to call into, plus a new
 * Unity container.
 */
using Caliburn.Micro;
using Unity;

namespace Core.TrackSport.ViewModels
{
   public class ShellViewModel : Screen, IShellViewModel
	{
      private string title;

      public ToolbarViewModel ToolbarViewModel { get; set; }

      public StatusbarViewModel StatusbarViewModel { get; set; }

      public TrackListViewModel ActivityListViewModel { get; set; }

      public EventAggregator eventAggregator;

      public ShellViewModel()
      {
         IUnityContainer container = new UnityContainer();
         this.Title = "TrackSport";

         this.eventAggregator = new EventAggregator();

         // The track list must exist before the toolbar, which takes it as an argument. The list
         // also gets this shell.
         this.StatusbarViewModel = new StatusbarViewModel(this.eventAggregator);
         this.ActivityListViewModel = new TrackListViewModel(this.eventAggregator, this);             
         this.ToolbarViewModel = new ToolbarViewModel(this.ActivityListViewModel, container);
      }

      public void ShowFileNameInTitle(string fileName)
      {
         this.Title = "TrackSport: db:" + fileName;
      }

      public string Title
      {
         get
         {
            return this.title;
         }

         // The change notification is raised only when the text actually differs.
         set
         {
            if (this.title != value)
            {
               this.title = value;
               this.NotifyOfPropertyChange(() => this.Title);
            }
         }
      }
   }
}
