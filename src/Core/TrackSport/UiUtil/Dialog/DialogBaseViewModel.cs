/*
 * Caliburn.Micro screen base for dialog view models. It exposes two change-notifying flags that a
 * view can bind to in order to choose which buttons to show. It also offers Apply and Cancel
 * actions whose Can guards default to true, and Cancel closes the window the screen is attached
 * to.
 */
using System.Windows;
using Caliburn.Micro;

namespace Core.TrackSport.UiUtil.Dialog
{
    public class DialogBaseViewModel : Screen, IDialogBaseViewModel
    {
        private bool showCloseButton = true;
        private bool showOkCancelButtons;

        public bool ShowCloseButton
        {
            get { return showCloseButton; }
            set
            {
                // Returning early on an unchanged value avoids raising PropertyChanged for
                // nothing.
                if (value == showCloseButton)
                    return;

                showCloseButton = value;
                NotifyOfPropertyChange(() => ShowCloseButton);
            }
        }

        public bool ShowOkCancelButtons
        {
            get { return showOkCancelButtons; }
            set
            {
                if (value == showOkCancelButtons)
                    return;

                showOkCancelButtons = value;
                NotifyOfPropertyChange(() => ShowOkCancelButtons);
            }
        }

        public virtual void Apply()
        {
        }

        public virtual bool CanApply
        {
            get { return true; }
        }

        public virtual void Cancel()
        {
            Close();
        }

        public virtual bool CanCancel
        {
            get { return true; }
        }

        /// <summary>
        /// GetView(null) looks up the view attached under the default context; if none is attached
        /// or it is not a Window, nothing happens.
        /// </summary>
        public void Close()
        {
            var window = GetView(null) as Window;
            window?.Close();
        }
    }
}
