/*
 * Declares setting the status bar colour, along with a dark-tint flag.
 */
using Xamarin.Forms;

namespace DORLALIA.Helpers
{
    public interface IStatusBarManager
    {
        void SetStatusBarColor(Color color, bool darkStatusBarTint);
    }
}
