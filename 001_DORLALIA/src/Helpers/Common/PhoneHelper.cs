/*
 * Opens the device's dialer, SMS composer or email composer for a number or address given as any
 * object and converted with ToString. Null or empty input does nothing, and the methods that
 * return a result then yield AppStrings.OK. TryDialNumber reports an unsupported dialer through
 * its returned string and TryDialNumberAsync through an alert, while the SMS and email methods
 * return an error string and also show an alert when the feature is unsupported.
 */
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using DORLALIA.Helpers.Extensions;
using DORLALIA.Resources.Localization;

namespace DORLALIA.Helpers.Common
{
    public static class PhoneHelper
    {
        /// <summary>
        /// Returns AppStrings.OK unless the dialer is unsupported; other failures are swallowed, so
        /// OK does not prove the dialer opened.
        /// </summary>
        public static string TryDialNumber(object number)
        {
            string msg = AppStrings.OK; // Inicializar en "OK"

            if (number != null)
            {
                string? numberAsString = number.ToString();

                if (!string.IsNullOrEmpty(numberAsString))
                {
                    try
                    {
                        PhoneDialer.Open(numberAsString);
                    }
                    catch (ArgumentNullException) { }
                    catch (FeatureNotSupportedException)
                    {
                        msg = AppStrings.Error_PhoneDialerNotSupported; // Actualizar mensaje
                    }
                    catch (Exception) { }
                }
            }

            return msg; // Retorna el mensaje o "OK"
        }

        /// <summary>
        /// Runs only on physical devices; on an emulator or simulator it returns without dialing or
        /// alerting. It reports nothing to the caller: the user sees an alert for an unsupported or
        /// failing dialer, while ArgumentNullException is swallowed.
        /// </summary>
        public static async Task TryDialNumberAsync(object number)
        {
            if (number != null)
            {
                if (DeviceInfo.DeviceType == DeviceType.Physical)
                {
                    string? numberAsString = number.ToString();

                    if (!string.IsNullOrEmpty(numberAsString))
                    {
                        try
                        {
                            PhoneDialer.Open(numberAsString);
                        }
                        catch (ArgumentNullException) { }
                        catch (FeatureNotSupportedException)
                        {
                            await App.DisplayAlert(AppStrings.Title_Error, AppStrings.Error_PhoneDialerNotSupported, AppStrings.Button_OK);
                        }
                        catch (Exception)
                        {
                            await App.DisplayAlert(AppStrings.Title_Error, AppStrings.Error_ErrorAccessingDialerService, AppStrings.Button_OK);
                        }
                    }
                }
            }
        }

        public static async Task<string> TrySendSmsAsync(object number)
        {
            // El mensaje que el método retornará.
            string msg = AppStrings.OK;

            if (number != null)
            {
                // As in TryDialNumberAsync, non-physical devices skip everything, so the result
                // there is AppStrings.OK.
                if (DeviceInfo.DeviceType == DeviceType.Physical)
                {
                    string? numberAsString = number.ToString();

                    if (!string.IsNullOrEmpty(numberAsString))
                    {
                        // Asumimos que RemoveNonNumericValues es una extensión para string.
                        numberAsString = numberAsString.RemoveNonNumericValues();

                        try
                        {
                            SmsMessage message = new SmsMessage(string.Empty, number.ToString());
                            // Composing with an empty body opens the SMS app with the recipient
                            // filled in; the user still chooses whether to send.
                            await Sms.ComposeAsync(message);
                        }
                        catch (FeatureNotSupportedException)
                        {
                            msg = AppStrings.Error_SmsNotSupported;
                            await App.DisplayAlert(AppStrings.Title_Error, msg, AppStrings.Button_OK); // Mostrar alerta aquí
                        }
                        catch (Exception ex)
                        {
                            // Other failures are reported only through the returned string, with
                            // no alert.
                            msg = AppStrings.Error_ErrorAccessingSmsService;
                        }
                    }
                }
            }

            return msg; // Retorna el mensaje o "OK"
        }

        /// <summary>
        /// Unlike the SMS method, this has no device-type check, so it also tries to compose on
        /// emulators and simulators.
        /// </summary>
        public static async Task<string> TrySendEmailAsync(object email)
        {
            // El mensaje que el método retornará.
            string msg = AppStrings.OK;

            if (email != null)
            {
                string emailAsString = email.ToString();

                if (!string.IsNullOrEmpty(emailAsString))
                {
                    try
                    {
                        // One recipient and no subject or body; the composer is left for the user
                        // to fill in and send.
                        EmailMessage message = new EmailMessage
                        {
                            To = new List<string> { emailAsString }
                        };
                        await Email.ComposeAsync(message);
                    }
                    catch (FeatureNotSupportedException)
                    {
                        msg = AppStrings.Error_EmailNotSupported;
                        await App.DisplayAlert(AppStrings.Title_Error, msg, AppStrings.Button_OK); // Mostrar alerta aquí
                    }
                    catch (Exception ex)
                    {
                        // Same rule as SMS: failures other than an unsupported feature return an
                        // error string without an alert.
                        msg = AppStrings.Error_ErrorAccessingEmailService;
                    }
                }
            }

            return msg; // Retorna el mensaje o "OK"
        }
    }
}
