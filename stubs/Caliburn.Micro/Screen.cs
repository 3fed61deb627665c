// Stand-in for Caliburn.Micro's Screen. It names no WPF type: the WindowManager attaches the view
// and the way to close it.
using System;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public class Screen : PropertyChangedBase
    {
        private string displayName;
        private object view;
        private Action<bool?> closeView;

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                NotifyOfPropertyChange(() => DisplayName);
            }
        }

        public void AttachView(object view, Action<bool?> closeView)
        {
            this.view = view;
            this.closeView = closeView;
        }

        public object GetView(object context)
        {
            return view;
        }

        public Task TryCloseAsync(bool? dialogResult = null)
        {
            closeView?.Invoke(dialogResult);
            return Task.CompletedTask;
        }

        protected internal virtual void OnViewLoaded(object view)
        {
        }
    }
}
