/*
 * A navigation page that applies the app's background and bar colours to the page stack it wraps.
 */
using DORLALIA.Helpers.Styles;
using Xamarin.Forms;

namespace DORLALIA.Views
{
    public class AppNavigationPage : NavigationPage
    {
        public AppNavigationPage(Page root) : base(root)
        {
            BackgroundColor = AppColors.AppBackground;
            BarBackgroundColor = AppColors.AppThemeColor;
        }
    }
}
