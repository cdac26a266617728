/*
 * Reports when the soft keyboard appears or disappears by checking the input method manager after
 * every global layout of the window. The wasShown flag remembers the last reported state, so each
 * event fires once per change rather than on every layout pass.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;

namespace DORLALIA.Platforms.Android.Services.Keyboard;

public class KeyboardService : DORLALIA.Services.Keyboard.IKeyboardService
{
    private Activity? _currentActivity => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

    private InputMethodManager _inputMethodManager =>
        (InputMethodManager)_currentActivity.GetSystemService(Context.InputMethodService);

    private bool IsCurrentlyShown => _inputMethodManager.IsAcceptingText;
    public event EventHandler KeyboardIsShown;
    public event EventHandler KeyboardIsHidden;
    /// <summary>
    /// Starts false, so the keyboard is assumed hidden when the service is created.
    /// </summary>
    bool wasShown = false;

    public KeyboardService()
    {
        // Subscribes to the window of the activity current at construction; layouts of any later
        // activity are not observed.
        _currentActivity.Window.DecorView.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
    }

    public void OnGlobalLayout(object? sender, EventArgs args)
    {
        if (!wasShown && IsCurrentlyShown)
        {
            KeyboardIsShown?.Invoke(this, EventArgs.Empty);
            wasShown = true;
        }
        else
        {
            if (wasShown && !IsCurrentlyShown)
            {
                KeyboardIsHidden?.Invoke(this, EventArgs.Empty);
                wasShown = false;
            }
        }
    }
}
