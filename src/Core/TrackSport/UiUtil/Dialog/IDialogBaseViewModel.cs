/*
 * Declares no members, so it only marks the types that implement it.
 */
namespace Core.TrackSport.UiUtil.Dialog
{
    public interface IDialogBaseViewModel
    {
    }
}
