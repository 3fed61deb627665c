/*
 * Shows a status message and track count that follow TrackInfo events. The view model subscribes
 * to the shared aggregator in its constructor. SubscribeOnPublishedThread runs the handler on the
 * publisher's thread. Caliburn calls HandleAsync, which forwards to Handle to copy both values
 * into notifying properties.
 */
namespace Core.TrackSport.ViewModels
{
   using System;
   using System.Threading;
   using Caliburn.Micro;
   using System.Threading.Tasks;
   using Core.TrackSport.Model;
   using System.Linq.Expressions;

   public class StatusbarViewModel : Screen, IHandle<TrackInfo>
   {
      private readonly IEventAggregator events;
      private string statusbarMessage;
      private int recordCount;

      /// <summary>
      /// Viewmodel for statusbar
      /// </summary>
      /// <param name="events">Event aggregator</param>
      public StatusbarViewModel(IEventAggregator events)
      {
         this.events = events;
         this.events.SubscribeOnPublishedThread(this);
      }


      public string StatusbarMessage
      {
         get
         {
            return this.statusbarMessage;
         }

         set
         {
            this.statusbarMessage = value;
            this.NotifyOfPropertyChange(() => this.StatusbarMessage);
         }
      }

      public int RecordCount
      {
         get
         {
            return this.recordCount;
         }

         set
         {
            this.recordCount = value;
            this.NotifyOfPropertyChange(() => this.RecordCount);
         }
      }

      /// <summary>
      /// handle track event
      /// </summary>
      /// <param name="itemInfo">track info</param>
      /// <returns>returns true</returns>
      public Task<bool> Handle(TrackInfo itemInfo)
      {
         this.RecordCount = itemInfo.NumberOfTracks;
         this.StatusbarMessage = itemInfo.Message;

         return Task.FromResult(true);
      }

      /// <summary>
      /// This is the IHandle entry point; the cancellation token is not consulted.
      /// </summary>
      public async Task HandleAsync(TrackInfo itemInfo, CancellationToken cancellationToken)
      {
         await this.Handle(itemInfo);
      }
   }
}
