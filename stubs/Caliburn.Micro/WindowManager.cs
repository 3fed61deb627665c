// Stand-in for Caliburn.Micro's WindowManager.
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public class WindowManager
    {
        public Task<bool?> ShowDialogAsync(object rootModel)
        {
            throw new System.NotImplementedException();
        }

        public Task ShowWindowAsync(object rootModel)
        {
            throw new System.NotImplementedException();
        }
    }
}
