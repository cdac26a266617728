using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Platform;
using Mopups.Pages;
using Mopups.Services;
using DORLALIA;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Common;
using System.Runtime.CompilerServices;

namespace ELLETEC.Views.Base;

#pragma warning disable CA2007

/// <summary>
/// Base for app screens: builds pop-ups, wait notices, toasts, keyboard hiding and back handling on
/// Mopups and the shared messenger.
/// </summary>
public class ELLETECContentView : ContentView
{
    protected bool _isAndroid => DeviceInfo.Platform == DevicePlatform.Android;
    protected bool _isIOS => DeviceInfo.Platform == DevicePlatform.iOS;

    protected IAppMessenger _messenger => AppMessenger.Shared;
    protected static double _screenWidth => AppDimensions.ScreenWidth;
    protected static double _screenHeight => AppDimensions.ScreenHeight;

    protected bool _isLandscape => DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Landscape;
    protected bool _isPortrait => !_isLandscape;

    private TapGestureRecognizer _tapgesture = null;

    protected bool _sideMenuIsOpen => false;

    public ELLETECContentView() : base()
    {
        BackgroundColor = AppColors.AppBackground;
    }

    protected void OnNavigatedTo(NavigatedToEventArgs args)
    {

    }

    protected void OnNavigatingFrom(NavigatingFromEventArgs args)
    {

    }

    protected virtual void OnAppearing()
    {
        // The tap recognizer is added only once, so calling OnAppearing again does not stack extra
        // handlers on Content.
        if (_tapgesture is null)
        {
            _tapgesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            _tapgesture.Tapped += OnBackgroundTapped;
            Content.GestureRecognizers.Add(_tapgesture);
        }
    }

    protected void OnDisappearing()
    {
    }

    protected virtual void OnMainPageIsPresentedChanged(object sender, EventArgs e)
    {
    }

    protected virtual void OnBackgroundTapped(object sender, TappedEventArgs e)
    {
        try
        {
            // Focus is read from the current Android activity; any failure here is logged so a
            // background tap never throws.
#if ANDROID
            if (Platform.CurrentActivity.CurrentFocus is not null)
            {
                Platform.CurrentActivity.HideKeyboard(Platform.CurrentActivity.CurrentFocus);
            }
#endif
        }
        catch (Exception ex)
        {
            ex.Log();
        }
    }

    /// <summary>
    /// Returning true tells the platform the back press is handled, so the default navigation never
    /// runs.
    /// </summary>
    protected bool OnBackButtonPressed()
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

    public virtual async void HandleBackButtonPress()
    {
        // With one page left on the stack there is nothing to pop, so the main menu is shown
        // instead of closing.
        if (Navigation.NavigationStack.Count == 1)
        {
            await App.DisplayMainMenu();
            return;
        }

        CloseMe();
    }

    protected virtual async Task ShowPopup(PopupPage page, bool animate = true)
    {
        await MopupService.Instance.PushAsync(page, animate);
    }

    /// <summary>
    /// The pop-up is pushed on the main thread, and the returned task completes only when the user
    /// answers.
    /// </summary>
    public Task<SaveDataResponse> ShowSaveChangesPopup()
    {
        var tcs = new TaskCompletionSource<SaveDataResponse>();
        
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            var popup = new SaveChangesPopup();
            await MopupService.Instance.PushAsync(popup, true);
            var response = await popup.GetResponse();
            // SetResult is reached only if the push and the response both succeed; an exception in
            // this lambda leaves the task pending.
            tcs.SetResult(response);
        });

        return tcs.Task;

    }

    protected virtual View CreateTitleView()
    {
        var label = new ELLETECLabel
        {
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(0),
            TextColor = AppColors.NavBarText,
            FontSize = AppDimensions.NavBarFontSize,
            BindingContext = this
        };

        return label;
    }

    protected virtual async void ShowConfirmLogoutDialogAsync()
    {
        bool okToLogout = await DisplayMessagePopup(
            AppStrings.AppName,
            AppStrings.ConfirmLogout,
            AppStrings.Button_Yes,
            AppStrings.Button_No
        );

        if (okToLogout)
        {
            // Logout is started without awaiting, so this handler returns before logout finishes.
            _ = App.Logout();
        }
    }

    protected virtual async void ShowConfirmExitDialogAsync()
    {
        bool answer = await DisplayMessagePopup(
            AppStrings.AppName,
            AppStrings.ConfirmExit,
            AppStrings.Button_Yes,
            AppStrings.Button_No
        );

        if (answer)
        {
            CloseMe();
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

    protected async Task ShowPleaseWait(string task, string? message = null)
    {
        await WaitNotificationManager.ShowPleaseWait(task, message);
    }

    protected async Task HidePleaseWait(string task)
    {
        await WaitNotificationManager.HidePleaseWait(task);
    }

    protected virtual void CloseMe()
    {
    }

    /// <summary>
    /// Two-button form: the result is the user's choice, true for the OK caption.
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

    /// <summary>
    /// One-button form of the same pop-up; the returned task completes once the pop-up gives its
    /// response.
    /// </summary>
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
    /// Fire-and-forget: the caller cannot await the toast, and displayMillis is passed to the
    /// pop-up, 3000 by default.
    /// </summary>
    public async void ShowToast(string message, ToastStyle toastType = ToastStyle.Information, int displayMillis = 3000)
    {
        var popup = new ToastPopup(message, toastType, displayMillis);

        await MopupService.Instance.PushAsync(popup, true);
    }

    /// <summary>
    /// Raises the change on every call, even when the value is unchanged.
    /// </summary>
    protected void SetValue<T>(ref T backingField, T value, [CallerMemberName] string? propertyName = null)
    {
        backingField = value;
        OnPropertyChanged(propertyName);
    }
}
