/*
 * Describes a wait dialog: title, percent progress, animation flag, read-only IsShowing, and Show
 * and Hide.
 */
namespace DORLALIA.Helpers.PleaseWait
{
    public interface IPleaseWaitDialog
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
        bool IsAnimated { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }
}
