using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;

using Mopups.Pages;
using Mopups.Services;

using DORLALIA.Helpers;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Common;

namespace DORLALIA.Views.Base
{
    /// <summary>
    /// Base for the app's full-screen pages. It supplies the title label, back-button routing,
    /// keyboard dismissal on background taps, and helpers that show Mopups popups, toasts and
    /// please-wait indicators.
    /// </summary>
    public class ELLETECContentPage : ContentPage
    {
        protected ELLETECLabel _titleLabel = null!;
        protected bool _isAndroid => DeviceInfo.Platform == DevicePlatform.Android;
        protected bool _isIOS => DeviceInfo.Platform == DevicePlatform.iOS;
        protected IAppMessenger _messenger => AppMessenger.Shared;
        protected static double _screenWidth => AppDimensions.ScreenWidth;
        protected static double _screenHeight => AppDimensions.ScreenHeight;
        protected bool _isLandscape => DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Landscape;
        protected bool _isPortrait => !_isLandscape;
        /// <summary>
        /// This is a constant false, so code that checks the side menu here always sees it closed.
        /// </summary>
        protected bool _sideMenuIsOpen => false;
        TapGestureRecognizer? _tapgesture = null;

        public ELLETECContentPage()
        {
            NavigationPage.SetTitleView(this, CreateTitleView());
            BackgroundColor = AppColors.AppBackground;
            IconImageSource = AppImages.AppHamburger;
            HideSoftInputOnTapped = true;
        }

        /// <summary>
        /// This is async void so the error alert can be awaited. Exceptions are shown to the user
        /// rather than rethrown, and nothing awaits this method.
        /// </summary>
        protected override async void OnNavigatedTo(NavigatedToEventArgs args)
        {
            try
            {
                base.OnNavigatedTo(args);
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnNavigatedTo Error", ex.Message, "OK");
            }
        }
        protected override async void OnNavigatingFrom(NavigatingFromEventArgs args)
        {
            try
            {
                base.OnNavigatingFrom(args);
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnNavigatingFrom Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// The tap recognizer is attached only once per page instance, because OnAppearing runs
        /// again every time the page returns to the top. Content must be non-null by this point, or
        /// the NullReferenceException ends up in the alert.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                if (_tapgesture == null)
                {
                    _tapgesture = new TapGestureRecognizer() { NumberOfTapsRequired = 1 };
                    _tapgesture.Tapped += OnBackgroundTapped;
                    this.Content.GestureRecognizers.Add(_tapgesture);
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnAppearing Error", ex.Message, "OK");
            }
        }
        protected override void OnDisappearing()
        {
            try
            {
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
            base.OnDisappearing();
        }
        protected virtual void OnMainPageIsPresentedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// This uses the Android activity directly. On other platforms, or when no activity is
        /// current, it throws, and the exception is only logged.
        /// </summary>
        protected virtual void OnBackgroundTapped(object sender, TappedEventArgs e)
        {
            // resign keyboard
            try
            {
#if ANDROID
                if (Platform.CurrentActivity.CurrentFocus != null)
                {
                    Platform.CurrentActivity.HideKeyboard(Platform.CurrentActivity.CurrentFocus);
                }
#endif
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }
        /// <summary>
        /// Returning true always consumes the hardware back press, so the system never pops the
        /// page itself. All back navigation goes through HandleBackButtonPress.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            HandleBackButtonPress();
            return true;
        }

        protected virtual void OpenSideMenu()
        {
        }
        protected virtual void CloseSideMenu()
        {
        }

        /// <summary>
        /// When this page is the only one on the stack, back opens the main menu instead of
        /// removing the root page.
        /// </summary>
        public virtual async void HandleBackButtonPress()
        {
            try
            {
                if (this.Navigation.NavigationStack.Count == 1)
                {
                    await App.DisplayMainMenu();
                    return;
                }
                CloseMe();
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("HandleBackButtonPress Error", ex.Message, "OK");
            }
        }

        protected virtual async Task ShowPopup(PopupPage page, bool animate = true)
        {
            try
            {
                await MopupService.Instance.PushAsync(page, animate);
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("ShowPopup Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// The popup is pushed on the main thread and the returned task completes only when the
        /// user answers. If the push or GetResponse throws, SetResult is never reached and the task
        /// never completes.
        /// </summary>
        public Task<SaveDataResponse> ShowSaveChangesPopup()
        {
            var tcs = new TaskCompletionSource<SaveDataResponse>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var popup = new SaveChangesPopup();
                await MopupService.Instance.PushAsync(popup, true);
                var response = await popup.GetResponse();
                tcs.SetResult(response);
            });
            return tcs.Task;
        }
        /// <summary>
        /// Android lets the title view size itself. Other platforms get a fixed width: 800 on
        /// tablets and 300 otherwise.
        /// </summary>
        protected virtual View CreateTitleView()
        {
            ELLETECLabel view;
            if (App.IsAndroidDevice)
            {
                view = new ELLETECLabel
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0D, 0D, 0D, 0D),
                    TextColor = AppColors.NavBarText,
                    FontSize = AppDimensions.NavBarFontSize,
                    BindingContext = this
                };
            }
            else
            {
                view = new ELLETECLabel
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0D, 0D, 0D, 0D),
                    TextColor = AppColors.NavBarText,
                    FontSize = AppDimensions.NavBarFontSize,
                    WidthRequest = App.IsTabletDevice ? 800 : 300,
                    BindingContext = this
                };
            }
            // The label's BindingContext is the page, so this binds to the page's own Title
            // property.
            view.SetBinding(Label.TextProperty, "Title");
            _titleLabel = view;
            return view;
        }
        protected virtual async void ShowConfirmLogoutDialogAsync()
        {
            try
            {
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("WireupEditor Error", ex.Message, "OK");
            }
            // The prompt runs after the try/catch and outside it, so a failure in the popup is not
            // caught here.
            bool okToLogout = await DisplayMessagePopup(AppStrings.AppName, AppStrings.ConfirmLogout, AppStrings.Button_Yes, AppStrings.Button_No);
            if (okToLogout == true)
            {
                await App.Logout();
            }
        }
        protected virtual async void ShowConfirmExitDialogAsync()
        {
            try
            {
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("WireupEditor Error", ex.Message, "OK");
            }
            // The page closes only when the user picks the Yes caption.
            var answer = await DisplayMessagePopup(AppStrings.AppName, AppStrings.ConfirmExit, AppStrings.Button_Yes, AppStrings.Button_No);
            if (answer == true)
            {
                this.CloseMe();
            }
        }
        protected void DisableSideMenu()
        {
        }
        protected void EnableSideMenu()
        {
        }
        protected void ToggleSideMenu()
        {
        }
        protected void ShowSideMenu()
        {
        }
        protected void HideSideMenu()
        {
        }
        /// <summary>
        /// The task string is passed to WaitNotificationManager, so HidePleaseWait must be called
        /// with the same task string.
        /// </summary>
        protected async Task ShowPleaseWait(string task, string? message = null)
        {
            await WaitNotificationManager.ShowPleaseWait(task, message);
        }
        protected async Task HidePleaseWait(string task)
        {
            await WaitNotificationManager.HidePleaseWait(task);
        }
        /// <summary>
        /// A page that is the sole root is never removed. The side menu is asked for instead, and
        /// that does nothing here. Any other page is removed from the stack directly, without a pop
        /// animation.
        /// </summary>
        protected virtual async void CloseMe()
        {
            try
            {
                if (this.Navigation.NavigationStack.Count == 1 && this.Navigation.NavigationStack[0] == this)
                {
                    this.ShowSideMenu();
                }
                else if (this.Navigation.NavigationStack.Count > 0)
                {
                    this.Navigation.RemovePage(this);
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("CloseMe Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// The task resolves with the popup's answer once the user dismisses it. Like the
        /// save-changes prompt, it never completes if pushing the popup fails.
        /// </summary>
        public Task<bool> DisplayMessagePopup(string title, string message, string okCaption, string cancelCaption)
        {
            var tcs = new TaskCompletionSource<bool>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var page = new MessagePopup(title, message, okCaption, cancelCaption, MessagePopupType.Information);
                await MopupService.Instance.PushAsync(page, true);
                var response = await page.GetResponse();
                tcs.SetResult(response);
            });
            return tcs.Task;
        }
        public Task<bool> DisplayMessagePopup(string title, string message, string okCaption)
        {
            var tcs = new TaskCompletionSource<bool>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var page = new MessagePopup(title, message, okCaption, MessagePopupType.Information);
                await MopupService.Instance.PushAsync(page, true);
                var response = await page.GetResponse();
                tcs.SetResult(response);
            });
            return tcs.Task;
        }

        /// <summary>
        /// This returns before the toast is pushed, and push failures are not caught.
        /// </summary>
        public async void ShowToast(string message, ToastStyle toastType = ToastStyle.Information, int displayMillis = 3000)
        {
            var popup = new ToastPopup(message, toastType, displayMillis);
            await MopupService.Instance.PushAsync(popup, true);
        }

        /// <summary>
        /// This always raises PropertyChanged, even when the value is unchanged.
        /// </summary>
        protected void SetValue<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            backingField = value;
            this.OnPropertyChanged(propertyName);
        }
    }
}
