/*
 * Holds the email and client code for the forgot-credentials popup and asks the login service to
 * resend credentials. IsValidData is worked out on each read from the two fields, and each setter
 * raises it so bound controls re-evaluate. RetrieveAsync returns a localized message: OK once the
 * service is called, otherwise the first validation error found.
 */
using DORLALIA.Services.Login;
using DORLALIA.Helpers.Utility;
using DORLALIA.ViewModels.Base;



namespace DORLALIA.ViewModels.Login
{
    public class ForgotCredentialsPopupViewModel : BaseViewModel
    {
        ILoginService _loginService = App.Resolve<ILoginService>();

        private string _email = string.Empty;
        public string Email { get => _email; set { SetValue(ref _email, value); OnPropertyChanged("IsValidData"); } }

        private string _clientCode = string.Empty;
        public string ClientCode { get => _clientCode; set { SetValue(ref _clientCode, value); OnPropertyChanged("IsValidData"); } }

        /// <summary>
        /// These are computed properties despite their field-style names, and they are re-evaluated
        /// on every read of IsValidData.
        /// </summary>
        private bool _validEmail { get => Validators.IsValidEmail(Email);}
        private bool _haveClientCode { get => !string.IsNullOrEmpty(ClientCode); }
        public bool IsValidData { get => _haveClientCode && _validEmail; }


        public ForgotCredentialsPopupViewModel(string email, string clientCode)
        {
            Email = email;
            ClientCode = clientCode;
        }


        /// <summary>
        /// The empty checks come before the format check, so a blank email gets the required-fields
        /// message rather than the invalid-email one. The service call's outcome is not inspected,
        /// so once the call is reached the message stays OK.
        /// </summary>
        public async Task<string> RetrieveAsync()
        {
            var msg = Resources.Localization.AppStrings.OK;

            if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(ClientCode))
            {
                msg = Resources.Localization.AppStrings.Error_EmailClientCodeRequired;
            }
            else if (!Validators.IsValidEmail(Email))
            {
                msg = Resources.Localization.AppStrings.Error_InvalidEmail;
            }
            else
            {
                await _loginService.RetrieveCredentials(Email, ClientCode);
            }

            return msg;
        }

        /// <summary>
        /// Raises IsValidData without changing any field, so the view re-reads it on demand.
        /// </summary>
        public void Validate()
        {
            OnPropertyChanged("IsValidData");
        }

    }
}
