/*
 * Shows a popup that asks for a password and reports the outcome through `_messenger` as a
 * `LoginPasswordNotification`. OK or Enter sends the typed value, while Cancel or Back sends null,
 * and every path then calls `CloseMe`. The page binds to itself, so `OkIsEnabled` and
 * `EyeballSource` are refreshed by explicit change notifications. Keyboard events shift the border
 * up and back down.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Converters;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using System.CodeDom.Compiler;
using AppMessages = DORLALIA.Helpers.AppMessaging.Messages;
using Microsoft.Maui.Controls.Shapes;
using DORLALIA.Helpers.Constants;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Login
{
    public partial class PasswordEntryPopup : ELLETECPopupPage
    {
        private string _passwordValue = string.Empty;
        private bool _hidePassword = true;

        public PasswordEntryPopup()
        {
            // Set before `InitializeComponent` so the XAML bindings resolve against this page's
            // own properties.
            BindingContext = this;

            InitializeComponent();

            // Going through the setter raises `EyeballSource`, so the icon matches the masked
            // initial state.
            HidePassword = true;
        }

        protected override bool OnBackButtonPressed()
        {
            // A null payload tells receivers that no password was given, and returning true
            // consumes the back press.
            _messenger.Send(new AppMessages.Login.LoginPasswordNotification(null), this);
            CloseMe();
            return true;
        }

        private void OnPasswordEnteredTextChanged(object sender, TextChangedEventArgs e)
        {
            // `OkIsEnabled` is computed and has no setter, so this is the only place its change is
            // announced.
            OnPropertyChanged("OkIsEnabled");
        }

        private void OnPasswordCompleted(object sender, EventArgs e)
        {
            // Enter submits only when text exists, so an empty entry does nothing here.
            if (OkIsEnabled)
            {
                OnOkClicked(sender, e);
            }
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            _messenger.Send(new AppMessages.Login.LoginPasswordNotification(null), this);
            CloseMe();
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            _messenger.Send(new AppMessages.Login.LoginPasswordNotification(PasswordValue), this);
            CloseMe();
        }

        private void OnEyeballTapped(object sender, TappedEventArgs e)
        {
            HidePassword = !HidePassword;
        }

        protected override async void OnKeyboardShown(object sender, EventArgs e)
        {
            base.OnKeyboardShown(sender, e);
            await Task.Delay(1000);
            // Bottom margin is half the keyboard height, applied a second after the base handler:
            // a height of 300 gives 150.
            PageBorder.Margin = new Thickness(0, 0, 0, _keyboardHeight / 2);
        }

        protected override async void OnKeyboardHidden(object sender, EventArgs e)
        {
            base.OnKeyboardHidden(sender, e);
            await Task.Delay(1000);
            PageBorder.Margin = new Thickness(0, 0, 0, 0);
        }

        public bool OkIsEnabled
        {
            // Both null and "" disable OK.
            get { return !string.IsNullOrEmpty(PasswordValue); }
        }
        public string PasswordValue
        {
            get { return _passwordValue; }
            set
            {
                SetValue(ref _passwordValue, value);
                OnPropertyChanged("PasswordValue");
            }
        }

        public ImageSource EyeballSource
        {
            get { return HidePassword ? AppImages.Eyeball : AppImages.Eyeslash; }
        }
        public bool HidePassword
        {
            get { return _hidePassword; }
            set
            {
                SetValue(ref _hidePassword, value);
                OnPropertyChanged("EyeballSource");
            }
        }
    }
}
