/*
 * The launcher activity connects Android window behaviour to the app's messenger. On creation it
 * registers handlers for locale, orientation, navigation-bar and status-bar messages, and passes
 * any link URI to the MAUI application. It also listens to the decor view's layout passes to
 * detect the soft keyboard, which it reports through shown and hidden notifications. Two flags,
 * each clearing the other, stop the same notification being sent twice. Unhandled exceptions are
 * written to Fatal.log in the external Documents folder, and the next OnCreate shows that file in
 * a dialog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.Core.View;
using AndroidX.Core.Widget;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Identity.Client;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Mopups.Droid.Implementation;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.AppMessaging.Messages.Display;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.ErrorLog;
using Java.Util;
using Rect = Android.Graphics.Rect;
using ApplicationContext = DORLALIA.Helpers.ErrorLog.ApplicationContext;

namespace DORLALIA;

[Activity(
    Theme = "@style/Maui.SplashTheme",
    MainLauncher = true,
    LaunchMode = LaunchMode.SingleTop,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density,
    ScreenOrientation = ScreenOrientation.Portrait)]
public class MainActivity : MauiAppCompatActivity
{
    /// <summary>
    /// Set in OnCreate, so it is null before the first creation and is replaced by each new
    /// activity instance.
    /// </summary>
    public static MainActivity Instance;

    private IAppMessenger _messenger = AppMessenger.Shared;
    private double _keyboardHeight = 0;
    private static InputMethodManager _inputMethodManager;
    private bool _sentKeyboardHidden = false;
    private bool _sentKeyboardShown = false;
    /// <summary>
    /// Starts large so the first measurement always replaces it. It then holds the smallest bottom
    /// inset seen, which is the baseline subtracted in GetKeyboardHeight.
    /// </summary>
    private double _windowBottom = 99999;
    /// <summary>
    /// A single instance of each notification is reused for every send; the shown one has its
    /// KeyboardHeight overwritten before each send.
    /// </summary>
    private KeyboardShownNotification _keyboardShown = new();
    private KeyboardHiddenNotification _keyboardHidden = new();

    public double KeyboardHeight
    {
        get
        {
            return _keyboardHeight;
        }
        set
        {
            _keyboardHeight = value;
        }
    }

    /// <summary>
    /// Setting true clears SentKeyboardShown, and SentKeyboardShown does the reverse, so at most
    /// one flag is true. A hidden send re-arms the next shown send, and the other way round.
    /// </summary>
    public bool SentKeyboardHidden
    {
        get
        {
            return _sentKeyboardHidden;
        }
        set
        {
            _sentKeyboardHidden = value;

            if (value == true)
            {
                SentKeyboardShown = false;
            }
        }
    }

    public bool SentKeyboardShown
    {
        get
        {
            return _sentKeyboardShown;
        }
        set
        {
            _sentKeyboardShown = value;

            if (value == true)
            {
                SentKeyboardHidden = false;
            }
        }
    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
      
        // Set instance
        Instance = this;

        // Locale
        _messenger.Register<LocaleChangedNotification>(this, HandleLocaleChangedNotification);

        // DataString is only present when the activity was started with a data URI; it is parsed
        // into a Uri and routed through MAUI's app-link handling.
        var uri = Intent?.DataString;

        if (!string.IsNullOrEmpty(uri))
        {
            // Send link to app maui
            Microsoft.Maui.Controls.Application.Current.SendOnAppLinkRequestReceived(new Uri(uri));
        }

        // Tablets may rotate freely while phones stay portrait, which replaces the Portrait value
        // in the Activity attribute.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            RequestedOrientation = ScreenOrientation.Unspecified;
        else
            RequestedOrientation = ScreenOrientation.Portrait;

        // Subscribe to event
        Window.DecorView.ViewTreeObserver.GlobalLayout += OnGlobalLayout;

        // Change status bar & nav bar color
        Window.SetStatusBarColor(AppColors.SplashBackground.ToAndroid());
        Window.SetNavigationBarColor(AppColors.SplashBackground.ToAndroid());

        // Commands
        _messenger.Register<EnableLandscapeCommand>(this, HandleEnableLandscapeCommand);
        _messenger.Register<DisableLandscapeCommand>(this, HandleDisableLandscapeCommand);

        _messenger.Register<ShowAndroidBottomBarCommand>(this, HandleShowAndroidBottomBarCommand);
        _messenger.Register<HideAndroidBottomBarCommand>(this, HandleHideAndroidBottomBarCommand);
        _messenger.Register<SetAndroidBottomBarColorCommand>(this, (r, c) =>
        {
            Window.SetNavigationBarColor(c.NewColor.ToAndroid());
        });
        _messenger.Register<SetAndroidStatusBarColorCommand>(this, (r, c) =>
        {
            Window.SetStatusBarColor(c.NewColor.ToAndroid());
        });

        // Singleton for parent window
        SSOConstants.ParentWindow = this;

        // The crash handlers are attached after the window setup, and then any Fatal.log left by
        // an earlier crash is shown.
        RegisterErrorHandlers();
        DisplayCrashReport();
        
    }

    private void HandleHideAndroidBottomBarCommand(object recipient, HideAndroidBottomBarCommand message)
    {
        HideAndroidBottomBar();
    }

    private void HandleShowAndroidBottomBarCommand(object recipient, ShowAndroidBottomBarCommand message)
    {
        ShowAndroidBottomBar();
    }

    public void ShowAndroidBottomBar()
    {
        // API 30 and later use the insets controller and skip the call if it is null. Older
        // versions set the legacy system UI flags instead.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
        {
            Window.SetDecorFitsSystemWindows(false);

            IWindowInsetsController controller = Window.DecorView.WindowInsetsController;
            if (controller != null)
            {
                controller.Show(WindowInsetsCompat.Type.NavigationBars());
            }
        }
        else
        {
            
            // Visible is zero, so this clears every system UI flag, not just the navigation one.
            Window.DecorView.SystemUiFlags = SystemUiFlags.Visible;
        }
    }

    public void HideAndroidBottomBar()
    {


        if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
        {
            Window.SetDecorFitsSystemWindows(false);

            IWindowInsetsController controller = Window.DecorView.WindowInsetsController;
            if (controller != null)
            {
                controller.Hide(WindowInsetsCompat.Type.NavigationBars());
            }
        }
        else
        {
           
            // Assigning rather than OR-ing replaces any other system UI flags with HideNavigation
            // alone.
            Window.DecorView.SystemUiFlags = SystemUiFlags.HideNavigation;
        }
    }

    /// <summary>
    /// Runs on every layout pass of the decor view and fetches the input manager each time. It
    /// treats the keyboard as shown if the manager accepts text and a view has focus. It treats it
    /// as hidden if no text is accepted. When text is accepted but no view has focus, nothing is
    /// sent.
    /// </summary>
    public void OnGlobalLayout(object sender, EventArgs args)
    {
        try
        {
            _inputMethodManager = GetSystemService(InputMethodService) as InputMethodManager;

            // A zero Handle means the Java peer is gone, so the manager is not used.
            if (_inputMethodManager != null
                && _inputMethodManager.Handle != IntPtr.Zero)
            {
                // SHOWN
                if (_inputMethodManager.IsAcceptingText == true
                    && CurrentFocus != null)
                {
                    KeyboardHeight = this.GetKeyboardHeight();

                    // The notification is sent again whenever the measured height changes, for
                    // example when the keyboard switches layout, and not only on the first show.
                    if (SentKeyboardShown == false || _keyboardShown.KeyboardHeight != KeyboardHeight)
                    {
                        _keyboardShown.KeyboardHeight = KeyboardHeight;
                        App.Messenger.Send(_keyboardShown, this);
                        SentKeyboardShown = true;
                    }
                }
                else if (_inputMethodManager.IsAcceptingText == false)
                {
                    // HIDDEN
                    KeyboardHeight = 0;

                    if (SentKeyboardHidden == false)
                    {
                        // Only sent once until a shown notification re-arms it.
                        App.Messenger.Send(_keyboardHidden, this);
                        SentKeyboardHidden = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // DO NOTHING
        }
    }

    /// <summary>
    /// Works in device-independent units. Example: root height 2400 px, visible bottom 2274 px,
    /// density 3 gives 42; this becomes the baseline and the result is 0. With the keyboard open, a
    /// visible bottom of 1374 px gives 342, so the result is 300.
    /// </summary>
    private double GetKeyboardHeight()
    {
        double result = 0;

        Rect visibleBounds = new Rect();

        Window.DecorView.GetWindowVisibleDisplayFrame(visibleBounds);

        var rootViewHeight = Window.DecorView.RootView.Height;

        var heightDifference = (rootViewHeight - visibleBounds.Bottom) / DeviceDisplay.Current.MainDisplayInfo.Density;

        // The baseline can only decrease, so the result is never negative.
        if (_windowBottom > heightDifference)
        {
            _windowBottom = heightDifference;
        }

        if (result < heightDifference - _windowBottom)
        {
            result = heightDifference - _windowBottom;
        }

        return result;
    }

    private void HandleEnableLandscapeCommand(object r, EnableLandscapeCommand c)
    {
        // AllowTablets unlocks rotation on any device; without it, only tablets are unlocked and
        // phones are held in portrait.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet || c.AllowTablets)
            RequestedOrientation = ScreenOrientation.Unspecified;
        else
            RequestedOrientation = ScreenOrientation.Portrait;
    }

    /// <summary>
    /// Locks every device to portrait, tablets included.
    /// </summary>
    private void HandleDisableLandscapeCommand(object r, DisableLandscapeCommand c)
    {
        RequestedOrientation = ScreenOrientation.Portrait;
    }

    private void HandleLocaleChangedNotification(object sender, LocaleChangedNotification n)
    {
        // Set locale in android
        var locale = Locale.ForLanguageTag(AppSettings.LocalizationCode);

        Locale.Default = locale;

        // New way
        var config = new Android.Content.Res.Configuration(Resources.Configuration);
        config.SetLocale(locale);
        // Updates the JVM default locale and the resource configuration so that later resource
        // lookups use the new language.
        Resources.UpdateConfiguration(config, Resources.DisplayMetrics);
    }

    private void RegisterErrorHandlers()
    {
        System.AppDomain.CurrentDomain.UnhandledException += this.OnCurrentDomainUnhandledException;
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += this.OnUnobservedTaskException;
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        // Passes the activity result to MSAL so that an interactive sign-in started from this
        // activity can complete.
        AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
    }

    public override void OnBackPressed()
    {
        // Mopups handles the back press first and calls the base behaviour through the callback.
        AndroidMopups.SendBackPressed(() => base.OnBackPressed());
    }

    private void OnCurrentDomainUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
    {
        // If ExceptionObject is not an Exception, the wrapper has no inner exception and only its
        // label is logged.
        var exception = new Exception("CurrentDomainOnUnhandledException", e.ExceptionObject as Exception);
        LogUnhandledException(exception);
    }

    private void OnUnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
    {
        var exception = new Exception("TaskSchedulerOnUnobservedTaskException", e.Exception);
        LogUnhandledException(exception);
    }

    /// <summary>
    /// Clear deletes the file. Close keeps it, so the report appears again on the next OnCreate.
    /// Any failure is sent to ErrLog.
    /// </summary>
    private void DisplayCrashReport()
    {
        try
        {
            var docsDirectory = Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDocuments);

            if (File.Exists(docsDirectory.AbsoluteFile.Path + "/Fatal.log"))
            {
                string errorText = File.ReadAllText(docsDirectory.AbsoluteFile.Path + "/Fatal.log");
                var builder = new AlertDialog.Builder(this);
                builder.SetPositiveButton("Clear", (sender, args) => {
                    File.Delete(docsDirectory.AbsoluteFile.Path + "/Fatal.log");
                });
                builder.SetNegativeButton("Close", (sender, args) => { });
                builder.SetMessage(errorText);
                builder.SetTitle("Crash Report");
                builder.Show();
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }
    }

    /// <summary>
    /// Static so the exception event handlers can call it. WriteAllText overwrites any earlier
    /// file, so only the latest crash is kept, and the same text also goes to logcat. Failures are
    /// swallowed because this runs while the app is crashing.
    /// </summary>
    internal static void LogUnhandledException(Exception exception)
    {
        try
        {
            var errorMessage = String.Format("Time: {0}\r\nError: Unhandled Exception\r\n{1}", DateTime.Now, exception.ToString());

            var docsDirectory = Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDocuments);
            File.WriteAllText(docsDirectory.AbsoluteFile.Path + "/Fatal.log", errorMessage);
            Android.Util.Log.Error("Crash Report", errorMessage);
        }
        catch
        {
            // just suppress any error logging exceptions
        }
    }
}
