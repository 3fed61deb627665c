// Strongly typed access to Resources.resx, checked in: the build-time generator does not reach WPF's markup pass.
namespace TrackSport.Properties
{
   using System.Resources;

   public static class Resources
   {
      private static readonly ResourceManager resourceManager = new ResourceManager("TrackSport.Properties.Resources", typeof(Resources).Assembly);

      public static string AboutTitle
      {
         get { return resourceManager.GetString(nameof(AboutTitle)); }
      }

      public static string CompareSpeedBarChartTitle
      {
         get { return resourceManager.GetString(nameof(CompareSpeedBarChartTitle)); }
      }

      public static string LicenseViewTitle
      {
         get { return resourceManager.GetString(nameof(LicenseViewTitle)); }
      }

      public static string StatisticDialogTitle
      {
         get { return resourceManager.GetString(nameof(StatisticDialogTitle)); }
      }

      public static string StatusBarMessageLoadTracks
      {
         get { return resourceManager.GetString(nameof(StatusBarMessageLoadTracks)); }
      }

      public static string StatusBarMessageSaveTracksAs
      {
         get { return resourceManager.GetString(nameof(StatusBarMessageSaveTracksAs)); }
      }

      public static string StatusBarMessageTrackCopied
      {
         get { return resourceManager.GetString(nameof(StatusBarMessageTrackCopied)); }
      }

      public static string StatusBarMessageTrackCreated
      {
         get { return resourceManager.GetString(nameof(StatusBarMessageTrackCreated)); }
      }

      public static string StatusBarMessageTrackDeleted
      {
         get { return resourceManager.GetString(nameof(StatusBarMessageTrackDeleted)); }
      }

      public static string TrackEditViewModelNameCreate
      {
         get { return resourceManager.GetString(nameof(TrackEditViewModelNameCreate)); }
      }

      public static string TrackEditViewModelNameEdit
      {
         get { return resourceManager.GetString(nameof(TrackEditViewModelNameEdit)); }
      }

      public static string TrackListViewCreateTrackError
      {
         get { return resourceManager.GetString(nameof(TrackListViewCreateTrackError)); }
      }

      public static string TrackListViewCreateTrackErrorText
      {
         get { return resourceManager.GetString(nameof(TrackListViewCreateTrackErrorText)); }
      }

      public static string TrackSportErrorTitle
      {
         get { return resourceManager.GetString(nameof(TrackSportErrorTitle)); }
      }

      public static string TrackSportFieldError
      {
         get { return resourceManager.GetString(nameof(TrackSportFieldError)); }
      }

      public static string TrackViewDeleteConfirmation
      {
         get { return resourceManager.GetString(nameof(TrackViewDeleteConfirmation)); }
      }

      public static string TrackViewDeleteConfirmationDialogTittle
      {
         get { return resourceManager.GetString(nameof(TrackViewDeleteConfirmationDialogTittle)); }
      }
   }
}
