/*
 * Lets other code ask the shell to show a file name in its title.
 */
namespace Core.TrackSport.ViewModels
{
    public interface IShellViewModel
    {
        void ShowFileNameInTitle(string fileName);
    }
}
