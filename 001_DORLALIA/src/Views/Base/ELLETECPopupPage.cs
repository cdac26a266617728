using System.ComponentModel;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;

using Mopups.Animations;
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;
using Mopups.Services;

using DORLALIA.Helpers;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.AppMessaging.Messages.Display;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Base;
using DORLALIA.Views.Common;

namespace DORLALIA.Views.Base
{
    /// <summary>
    /// Base for Mopups pages. It sets a dimmed backdrop, a scale animation and keyboard tracking
    /// through app messages, and it ignores background taps except to dismiss the keyboard.
    /// </summary>
    public class ELLETECPopupPage : PopupPage, INotifyPropertyChanged
    {
        Thickness _padding;
        protected AppTheme _currentTheme { get => Application.Current.RequestedTheme; }
        protected bool _isAndroid => DeviceInfo.Platform == DevicePlatform.Android;
        protected bool _isIOS => DeviceInfo.Platform == DevicePlatform.iOS;
        protected bool _isTablet => DeviceInfo.Idiom == DeviceIdiom.Tablet;
        protected bool _isPhone => DeviceInfo.Idiom == DeviceIdiom.Phone;
        protected IAppMessenger _messenger => AppMessenger.Shared;
        protected double _screenWidth => AppDimensions.ScreenWidth;
        protected double _screenHeight => AppDimensions.ScreenHeight;
        protected double _keyboardHeight = 0D;
        protected Color _saveBackgroundColor { get; set; } = Colors.Transparent;
        protected Thickness _saveMargin { get; set; }
        /// <summary>
        /// These commands are never assigned here. A subclass must set them before calling
        /// DisableLandscape or EnableLandscape, or a null is sent or dereferenced.
        /// </summary>
        protected DisableLandscapeCommand _disableLandscape;
        protected EnableLandscapeCommand _enableLandscape;
        protected bool _isBusy = false;
        public ELLETECPopupPage()
        {
            // CloseWhenBackgroundIsClicked is false, so this handler only hides the keyboard and
            // never closes the popup.
            this.BackgroundClicked += OnBackgroundClicked;

            // properties
            BackgroundColor = Color.FromArgb("#7f000000");
            // Keyboard offset is handled by this class through the messenger notifications rather
            // than by Mopups.
            HasKeyboardOffset = false;
            Padding = AppDimensions.ZeroPadding;
            CloseWhenBackgroundIsClicked = false;
            // System padding is applied only on Android.
            HasSystemPadding = _isAndroid;

            // animation
            Animation = new ScaleAnimation()
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8,
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinIn,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };
        }
        protected virtual void OnKeyboardHidden(object sender, EventArgs e)
        {
            BackgroundColor = _saveBackgroundColor;
            Content.Margin = _saveMargin;
        }
        /// <summary>
        /// The backdrop and margin are saved before the backdrop is replaced, so OnKeyboardHidden
        /// can restore them. If hidden arrives without a prior shown, it restores the initial
        /// transparent color and a default margin.
        /// </summary>
        protected virtual void OnKeyboardShown(object sender, EventArgs e)
        {
            _saveBackgroundColor = BackgroundColor;
            _saveMargin = Content.Margin;
            this.BackgroundColor = AppColors.AppBackground;
        }
        protected override async Task OnAppearingAnimationEndAsync()
        {
            await base.OnAppearingAnimationEndAsync();
        }
        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
            _padding = this.Padding;
        }
        protected override void OnAppearing()
        {
            // Registration happens on every appearance and removal in OnDisappearing, so a page
            // that is off-screen receives no keyboard notifications.
            _messenger.Register<KeyboardShownNotification>(this, OnKeyboardShownNotification);
            _messenger.Register<KeyboardHiddenNotification>(this, OnKeyboardHiddenNotification);

            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            _messenger.Unregister<KeyboardShownNotification>(this);
            _messenger.Unregister<KeyboardHiddenNotification>(this);


            base.OnDisappearing();
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }
        protected virtual void DisableLandscape()
        {
            // NOTE:  whenever we load this form, if the user is coming from landscape, then we must disable it programaticaly since platform specific settings were not in effect
            _messenger.Send<DisableLandscapeCommand>(_disableLandscape, this);
        }
        /// <summary>
        /// By default, landscape is allowed on tablets and not on phones.
        /// </summary>
        protected virtual void EnableLandscape(bool allowPhones = false, bool allowTablets = true)
        {
            // NOTE:  whenever we load this form, if the user is in portrait and were in LandscapePage, then we must enable landscape programmatically
            _enableLandscape.AllowPhones = allowPhones;
            _enableLandscape.AllowTablets = allowTablets;
            _messenger.Send<EnableLandscapeCommand>(_enableLandscape, this);
        }
        void OnKeyboardShownNotification(object s, KeyboardShownNotification n)
        {
            _keyboardHeight = n.KeyboardHeight;
            OnKeyboardShown(this, EventArgs.Empty);
        }
        /// <summary>
        /// Content is hidden and shown again about 5 ms later on the dispatcher. Returning false
        /// makes the timer fire only once.
        /// </summary>
        void OnKeyboardHiddenNotification(object s, KeyboardHiddenNotification n)
        {
            // hack to clear the page of the keyboard space.  There should be a better way by temporarily disabling this form while the calculations occur???
            this.Content.IsVisible = false;
            this.Dispatcher.StartTimer(TimeSpan.FromMilliseconds(5D), () =>
            {
                this.Content.IsVisible = true;
                return false;
            });
            OnKeyboardHidden(this, EventArgs.Empty);
        }
        protected virtual void OnAppIconTapped(object sender, EventArgs args)
        {
        }
        protected virtual void OnBackIconTapped(object sender, EventArgs args)
        {
            HandleBackButtonPress();
        }
        protected virtual void HandleBackButtonPress()
        {
            CloseMe();
        }
        protected virtual void OnBackgroundClicked(object sender, EventArgs args)
        {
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
        /// This removes only this popup from the Mopups stack and does not touch the navigation
        /// stack underneath.
        /// </summary>
        protected virtual async void CloseMe()
        {
            await MopupService.Instance.RemovePageAsync(this);
        }
        public Task<SaveDataResponse> ShowSaveChangesPopup()
        {
            var tcs = new TaskCompletionSource<SaveDataResponse>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var popup = new Views.Common.SaveChangesPopup();
                await MopupService.Instance.PushAsync(popup, true);
                var response = await popup.GetResponse();
                tcs.SetResult(response);
            });
            return tcs.Task;
        }
        protected async Task ShowPleaseWait(string task, string? message = null)
        {
            await WaitNotificationManager.ShowPleaseWait(task, message);
        }
        protected async Task HidePleaseWait(string task)
        {
            await WaitNotificationManager.HidePleaseWait(task);
        }
        public Task<bool> DisplayMessagePopup(string title, string message, string okCaption, string cancelCaption)
        {
            var tcs = new TaskCompletionSource<bool>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var page = new Views.Common.MessagePopup(title, message, okCaption, cancelCaption, MessagePopupType.Information);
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
                var page = new Views.Common.MessagePopup(title, message, okCaption, MessagePopupType.Information);
                await MopupService.Instance.PushAsync(page, true);
                var response = await page.GetResponse();
                tcs.SetResult(response);
            });
            return tcs.Task;
        }
        protected void SetValue<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            backingField = value;
            this.OnPropertyChanged(propertyName);
        }
    }
}
