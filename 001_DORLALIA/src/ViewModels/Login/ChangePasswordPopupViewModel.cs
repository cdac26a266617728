/*
 * Backs the change-password popup. The three password entries feed ValidateEntries, which sets
 * CanSubmit. ChangePassword sends the current and new values to the login service. Each Hide flag
 * drives a matching eye icon, and its setter raises the icon property so the view swaps the image.
 * After a successful change the stored Biometrics2 setting is cleared.
 */
using DORLALIA.Services;
using DORLALIA.Services.Login;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.ViewModels.Base;


namespace DORLALIA.ViewModels.Login
{
    public class ChangePasswordPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Each instance resolves the login service from the app container when it is created.
        /// </summary>
        ILoginService _loginService = App.Resolve<ILoginService>();

        private bool _canSubmit = false;
        public bool CanSubmit { get => _canSubmit; set => SetValue(ref _canSubmit, value); }


        /// <summary>
        /// A hidden entry shows the Eyeball image and a revealed one shows Eyeslash. This getter
        /// has no backing field, so HideCurrentPassword's setter must raise this name or the view
        /// keeps the old icon.
        /// </summary>
        public ImageSource CurrentEyeballSource => HideCurrentPassword ? AppImages.Eyeball : AppImages.Eyeslash;
        private bool _hideCurrentPassword = true;
        public bool HideCurrentPassword { get => _hideCurrentPassword; set { SetValue(ref _hideCurrentPassword, value); OnPropertyChanged("CurrentEyeballSource"); } }

        public ImageSource NewEyeballSource => HideNewPassword ? AppImages.Eyeball : AppImages.Eyeslash;
        private bool _hideNewPassword = true;
        public bool HideNewPassword { get => _hideNewPassword; set { SetValue(ref _hideNewPassword, value); OnPropertyChanged("NewEyeballSource"); } }

        public ImageSource ConfirmEyeballSource => HideConfirmPassword ? AppImages.Eyeball : AppImages.Eyeslash;
        private bool _hideConfirmPassword = true;
        public bool HideConfirmPassword { get => _hideConfirmPassword; set { SetValue(ref _hideConfirmPassword, value); OnPropertyChanged("ConfirmEyeballSource"); } }


        private string? _currentPassword;
        public string? CurrentPassword { get => _currentPassword; set { SetValue(ref _currentPassword, value); } }

        private string? _newPassword;
        public string? NewPassword { get => _newPassword; set { SetValue(ref _newPassword, value); } }

        private string? _confirmPassword;
        public string? ConfirmPassword { get => _confirmPassword; set { SetValue(ref _confirmPassword, value); } }


        public ChangePasswordPopupViewModel()
        {
        }

        /// <summary>
        /// CanSubmit is recomputed only here, so this must be called after each entry change. The
        /// checks stop at the first failure. All three fields must be non-empty, the new password
        /// must have at least 4 characters, and it must match the confirmation exactly, case
        /// included. E.g. "abc" with a matching confirmation fails on length, and "abcd" with
        /// "abcD" fails the match.
        /// </summary>
        public void ValidateEntries()
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(CurrentPassword))
                isValid = false;
            else if (string.IsNullOrEmpty(NewPassword))
                isValid = false;
            else if (string.IsNullOrEmpty(ConfirmPassword))
                isValid = false;
            else if (NewPassword.Length < 4)
                isValid = false;
            else if (NewPassword != ConfirmPassword)
                isValid = false;

            CanSubmit = isValid;
        }

        public async Task<bool> ChangePassword()
        {
            bool success = true;

            // The values are passed as they stand, so callers rely on CanSubmit having gated the
            // call. A result with HasErrors makes the method return false and leaves the biometric
            // setting untouched.
            ResultObject result = await _loginService.ChangePassword(CurrentPassword, NewPassword);

            if (result.HasErrors)
            {
                success = false;
            }
            else
            {
                //reset the biometric credential info from the device so the person can't login on their own.
                AppSettings.Biometrics2 = string.Empty;
            }

            return success;
        }

    }
}
