/*
 * Spinner contract where Show takes optional text, title and progress, with progress defaulting to
 * -1.
 */
namespace DORLALIA.Helpers.PleaseWait
{
    public interface IPleaseWaitSpinner
    {
        void Show(string loadingText = null, string title = null, int progress = -1);
        void Hide();
    }
}
