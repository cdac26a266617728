/*
 * Receives the browser redirect that ends a web sign-in on Android. The intent filter sends any
 * VIEW link whose scheme is the app package name to this activity, which hands it to MAUI's
 * WebAuthenticator.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.Maui.Authentication;

namespace DORLALIA.Platforms.Android.SSO
{
    /// <summary>
    /// NoHistory keeps it off the back stack, SingleTop reuses an instance already on top, and
    /// Exported lets the browser launch it.
    /// </summary>
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { global::Android.Content.Intent.ActionView },
                  Categories = new[] { global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable },
                  DataScheme = AppPackageName)]
    public class OpenIDCallbackActivity : WebAuthenticatorCallbackActivity
    {
        public const string AppPackageName = "com.garbezo.reportin";
        public const string OpenIDPackageName = "com.garbezo.reportin";
    }
}
