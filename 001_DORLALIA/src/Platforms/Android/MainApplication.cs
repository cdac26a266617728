using Android.App;
using Android.Runtime;

namespace DORLALIA;

/// <summary>
/// The application Android starts: it builds the app with MauiProgram.
/// </summary>
[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
