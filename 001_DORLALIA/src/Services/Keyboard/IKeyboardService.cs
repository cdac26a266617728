/*
 * Exposes events for when the keyboard is shown or hidden.
 */
namespace DORLALIA.Services.Keyboard
{
    public interface IKeyboardService
    {
        public event EventHandler KeyboardIsShown;
        public event EventHandler KeyboardIsHidden;
    }
}
