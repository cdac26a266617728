/*
 * An iOS login page that uses the app background and hides the navigation bar. Its safe-area
 * insets are turned off, so content can extend under the system areas.
 */
using DORLALIA.Helpers.Styles;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace DORLALIA.Views.Login.iOS
{
    public class ADFSLoginPage : ContentPage
    {
        public ADFSLoginPage()
        {
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(false);
            BackgroundColor = AppColors.AppBackground;
            NavigationPage.SetHasNavigationBar(this,false);
        }
    }
}
