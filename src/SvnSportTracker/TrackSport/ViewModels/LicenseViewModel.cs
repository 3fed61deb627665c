/*
 * Collects a user id and license number, checks them as they are typed, and writes them to the
 * registry on OK. Each setter raises CanOK, and reading CanOK runs the validation. By Caliburn's
 * Can-prefix convention this enables or disables the OK action and updates the result message as a
 * side effect. Cancel closes without saving.
 */
namespace Core.TrackSport.ViewModels
{
   using System.Threading.Tasks;
   using System.Windows;
   using Caliburn.Micro;
   using global::TrackSport.Properties;

   public class LicenseViewModel : Screen
   {
      private long? userId;
      private long? license;
      private string licenseValidationResult;

      public LicenseViewModel()
      {
         this.DisplayName = Resources.LicenseViewTitle;
      }

      public long? UserId
      {
         get
         {
            return this.userId;
         }

         set
         {
            this.userId = value;
            this.NotifyOfPropertyChange(() => this.UserId);
            this.NotifyOfPropertyChange(() => this.CanOK);
         }
      }

      public long? License
      {
         get
         {
            return this.license;
         }

         set
         {
            this.license = value;
            this.NotifyOfPropertyChange(() => this.License);
            this.NotifyOfPropertyChange(() => this.CanOK);
         }
      }

      public string LicenseValidationResult
      {
         get
         {
            return this.licenseValidationResult;
         }

         set
         {
            this.licenseValidationResult = value;
            this.NotifyOfPropertyChange(() => this.LicenseValidationResult);
         }
      }

      public bool CanOK
      {
         get
         {
            return this.LicenseIsOk;
         }
      }

      /// <summary>
      /// A null nullable long gives an empty string from ToString, so a missing user id or license
      /// returns false here without touching the message. Both values filled and valid sets
      /// "License Ok". Both filled but invalid clears the message.
      /// </summary>
      private bool LicenseIsOk
      {
         get
         {
            if (string.IsNullOrWhiteSpace(this.License.ToString()) || string.IsNullOrWhiteSpace(this.UserId.ToString()))
            {
               return false;
            }

            var isOk = Util.License.IsValidLicense("TrackSport", this.UserId, this.License);

            if (isOk)
            {
               this.LicenseValidationResult = "License Ok";
               return true;
            }

            this.LicenseValidationResult = string.Empty;

            return false;
         }
      }

      private void SaveLicense()
      {
         Util.License.WriteLicenseInfoToRegistry("TrackSport", this.UserId, this.License);
      }

      /// <summary>
      /// Saving comes before closing, so the registry holds the values even if closing is refused.
      /// </summary>
      public async Task OK()
      {
         this.SaveLicense();

         await this.TryCloseAsync();
      }

      public async Task Cancel()
      {
         await this.TryCloseAsync();
      }
   }
}
