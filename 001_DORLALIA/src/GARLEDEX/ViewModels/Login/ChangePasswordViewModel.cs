/*
 * Backs a change-password form with three password entries, each with a show/hide flag and an eye
 * icon that is computed from that flag. ValidateEntries recomputes CanSubmit from the current
 * entries. ChangePasswordAsync sends the old and new passwords through the login service and
 * reduces the result to true or false. None of the setters shown here call ValidateEntries, so the
 * caller must call it after edits for CanSubmit to stay current.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Models.Http;
using DORLALIA.Services.Login;
using DORLALIA.ViewModels.Base;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARLEDEX.ViewModels.Login
{
public class ChangePasswordViewModel : BaseViewModel
{
    readonly ILoginService _loginService;

    /// <summary>
    /// The setter raises its own change notification so a bound submit control updates whenever
    /// ValidateEntries assigns a value.
    /// </summary>
    public bool CanSubmit { 
        get { return _canSubmit; } 
        set { _canSubmit = value; OnPropertyChanged(nameof(CanSubmit)); } 
    }

    public ImageSource OldEyeballSource
    {
        // While the password is hidden the "show" icon is returned, so the icon names the action a
        // tap would take.
        get { return HideOldPassword ? AppImages.ShowPasswordIcon : AppImages.HidePasswordIcon; }
    }

    public bool HideOldPassword
    {
        get { return _hideOldPassword; }
        // OldEyeballSource is also notified because it has no setter and only changes through this
        // flag.
        set { _hideOldPassword = value; OnPropertyChanged(nameof(HideOldPassword)); OnPropertyChanged(nameof(OldEyeballSource)); }
    }

    public ImageSource NewEyeballSource
    {
        get { return HideNewPassword ? AppImages.ShowPasswordIcon : AppImages.HidePasswordIcon; }
    }

    public bool HideNewPassword { get { return _hideNewPassword; } set { _hideNewPassword = value; OnPropertyChanged(nameof(HideNewPassword)); OnPropertyChanged(nameof(NewEyeballSource)); } }

    public ImageSource ConfirmEyeballSource
    {
        get { return HideConfirmPassword ? AppImages.ShowPasswordIcon : AppImages.HidePasswordIcon; }
    }

    public bool HideConfirmPassword
    {
        get { return _hideConfirmPassword; }
        set { _hideConfirmPassword = value; OnPropertyChanged(nameof(HideConfirmPassword)); OnPropertyChanged(nameof(ConfirmEyeballSource)); }
    }


    #region fields

    bool _canSubmit = false;
    /// <summary>
    /// All three entries start with their text hidden.
    /// </summary>
    bool _hideOldPassword = true;
    bool _hideNewPassword = true;
    bool _hideConfirmPassword = true;
    #endregion

    #region Props
    string _oldPassword;
    public string OldPassword { get => _oldPassword; set => SetValue(ref _oldPassword, value); }

    string _newPassword;
    public string NewPassword { get => _newPassword; set => SetValue(ref _newPassword, value); }

    string _confirmPassword;
    public string ConfirmPassword { get => _confirmPassword; set => SetValue(ref _confirmPassword, value); }

    #endregion

    public ChangePasswordViewModel()
    {
        _loginService = new LoginService();
    }

    #region Validation

    public void ValidateEntries()
    {
        // The checks stop at the first failure. For example, "xyz" in both new and confirm fails
        // at the length check because 3 < 4, so the match check is never reached. Length is read
        // only after empty entries are ruled out.
        bool canSubmit = true;
        if (string.IsNullOrEmpty(OldPassword))
            canSubmit = false;
        else if (string.IsNullOrEmpty(NewPassword))
            canSubmit = false;
        else if (string.IsNullOrEmpty(ConfirmPassword))
            canSubmit = false;
        else if (NewPassword.Length < 4)
            canSubmit = false;
        else if (NewPassword != ConfirmPassword)
            canSubmit = false;

        CanSubmit = canSubmit;
    }

    #endregion

    #region Service methods

    public async Task<bool> ChangePasswordAsync()
    {
        bool success = true;

        ResultObject result = await _loginService.ChangePasswordAsync(OldPassword, NewPassword);
        // The error details are dropped here, so callers learn only pass or fail.
        if (result.HasErrors)
        {
            success = false;
        }

        return success;
    }



    #endregion
}
}
