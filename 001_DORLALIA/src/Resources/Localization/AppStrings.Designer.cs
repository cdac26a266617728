namespace DORLALIA.Resources.Localization {
    #pragma warning disable 1591
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AppStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DORLALIA.Resources.Localization.AppStrings", typeof(AppStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access Code.
        /// </summary>
        public static string AccessCode {
            get {
                return ResourceManager.GetString("AccessCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DORLALIA.
        /// </summary>
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string AppVersion {
            get {
                return ResourceManager.GetString("AppVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Build.
        /// </summary>
        public static string Build {
            get {
                return ResourceManager.GetString("Build", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse Personnel.
        /// </summary>
        public static string Button_BrowsePersonnel {
            get {
                return ResourceManager.GetString("Button_BrowsePersonnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Location.
        /// </summary>
        public static string Button_ChangeLocation {
            get {
                return ResourceManager.GetString("Button_ChangeLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue.
        /// </summary>
        public static string Button_Continue {
            get {
                return ResourceManager.GetString("Button_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue Scanning.
        /// </summary>
        public static string Button_ContinueScanning {
            get {
                return ResourceManager.GetString("Button_ContinueScanning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Camera.
        /// </summary>
        public static string Button_EnableCamera {
            get {
                return ResourceManager.GetString("Button_EnableCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished Scanning.
        /// </summary>
        public static string Button_FinishedScanning {
            get {
                return ResourceManager.GetString("Button_FinishedScanning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Button_Login {
            get {
                return ResourceManager.GetString("Button_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login To Upload.
        /// </summary>
        public static string Button_LoginToUpload {
            get {
                return ResourceManager.GetString("Button_LoginToUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string Button_Logout {
            get {
                return ResourceManager.GetString("Button_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual Entry.
        /// </summary>
        public static string Button_ManualEntry {
            get {
                return ResourceManager.GetString("Button_ManualEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string Button_No {
            get {
                return ResourceManager.GetString("Button_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string Button_OK {
            get {
                return ResourceManager.GetString("Button_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Access.
        /// </summary>
        public static string Button_RequestAccess {
            get {
                return ResourceManager.GetString("Button_RequestAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string Button_Save {
            get {
                return ResourceManager.GetString("Button_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan New Location.
        /// </summary>
        public static string Button_ScanNewLocation {
            get {
                return ResourceManager.GetString("Button_ScanNewLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan Person.
        /// </summary>
        public static string Button_ScanPerson {
            get {
                return ResourceManager.GetString("Button_ScanPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Scanning.
        /// </summary>
        public static string Button_StartScanning {
            get {
                return ResourceManager.GetString("Button_StartScanning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Upload.
        /// </summary>
        public static string Button_StartUpload {
            get {
                return ResourceManager.GetString("Button_StartUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work Offline.
        /// </summary>
        public static string Button_WorkOffline {
            get {
                return ResourceManager.GetString("Button_WorkOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Button_Yes {
            get {
                return ResourceManager.GetString("Button_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to change your password: {0}.
        /// </summary>
        public static string ChangePasswordError {
            get {
                return ResourceManager.GetString("ChangePasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to exit the application?.
        /// </summary>
        public static string ConfirmExit {
            get {
                return ResourceManager.GetString("ConfirmExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to logout?.
        /// </summary>
        public static string ConfirmLogout {
            get {
                return ResourceManager.GetString("ConfirmLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please check your internet connection and try again.
        /// </summary>
        public static string ConnectivityError {
            get {
                return ResourceManager.GetString("ConnectivityError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication code is required.
        /// </summary>
        public static string Error_AuthenticationCodeIsRequired {
            get {
                return ResourceManager.GetString("Error_AuthenticationCodeIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Badge ID.
        /// </summary>
        public static string Error_BarcodeInvalid {
            get {
                return ResourceManager.GetString("Error_BarcodeInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to login with Biometrics.
        /// </summary>
        public static string Error_BioLoginFailed {
            get {
                return ResourceManager.GetString("Error_BioLoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a client code in the settings, or set the email recipient in the server side client settings.
        /// </summary>
        public static string Error_EmailClientCodeRequired {
            get {
                return ResourceManager.GetString("Error_EmailClientCodeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email is not supported on this device.
        /// </summary>
        public static string Error_EmailNotSupported {
            get {
                return ResourceManager.GetString("Error_EmailNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while attempting to access the phone app! Please try again..
        /// </summary>
        public static string Error_ErrorAccessingDialerService {
            get {
                return ResourceManager.GetString("Error_ErrorAccessingDialerService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while attempting to access the email app! Please try again..
        /// </summary>
        public static string Error_ErrorAccessingEmailService {
            get {
                return ResourceManager.GetString("Error_ErrorAccessingEmailService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while attempting to access the SMS app! Please try again..
        /// </summary>
        public static string Error_ErrorAccessingSmsService {
            get {
                return ResourceManager.GetString("Error_ErrorAccessingSmsService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error occurred while processing your request. Please try again or contact support.
        /// </summary>
        public static string Error_ErrorProcessingRequest {
            get {
                return ResourceManager.GetString("Error_ErrorProcessingRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fail to save.
        /// </summary>
        public static string Error_FailToSave {
            get {
                return ResourceManager.GetString("Error_FailToSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First and last name are required.
        /// </summary>
        public static string Error_FirstAndLastNameRequired {
            get {
                return ResourceManager.GetString("Error_FirstAndLastNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First and last name must be 2 characters minimum.
        /// </summary>
        public static string Error_FirstAndLastRequire2Characters {
            get {
                return ResourceManager.GetString("Error_FirstAndLastRequire2Characters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address.
        /// </summary>
        public static string Error_InvalidEmail {
            get {
                return ResourceManager.GetString("Error_InvalidEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Need another character added.
        /// </summary>
        public static string Error_MinChars {
            get {
                return ResourceManager.GetString("Error_MinChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No location has been scanned.
        /// </summary>
        public static string Error_NoLocationScan {
            get {
                return ResourceManager.GetString("Error_NoLocationScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are items pending upload. Logout and discard anyway?.
        /// </summary>
        public static string Error_PendingUpload {
            get {
                return ResourceManager.GetString("Error_PendingUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone dialer is not supported on this device.
        /// </summary>
        public static string Error_PhoneDialerNotSupported {
            get {
                return ResourceManager.GetString("Error_PhoneDialerNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Saving Scan: .
        /// </summary>
        public static string Error_SavingScan {
            get {
                return ResourceManager.GetString("Error_SavingScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save this scan. Tap the message to continue scanning..
        /// </summary>
        public static string Error_ScanSaveFail {
            get {
                return ResourceManager.GetString("Error_ScanSaveFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search failed {0}.
        /// </summary>
        public static string Error_SearchFailed {
            get {
                return ResourceManager.GetString("Error_SearchFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sms is not supported on this device.
        /// </summary>
        public static string Error_SmsNotSupported {
            get {
                return ResourceManager.GetString("Error_SmsNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the server..
        /// </summary>
        public static string Error_UnableToConnectToServer {
            get {
                return ResourceManager.GetString("Error_UnableToConnectToServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to upload, but the scans have been saved..
        /// </summary>
        public static string Error_UploadButSaved {
            get {
                return ResourceManager.GetString("Error_UploadButSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Session timeout.
        /// </summary>
        public static string Http_SessionTimeoutMessage {
            get {
                return ResourceManager.GetString("Http_SessionTimeoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access denied.
        /// </summary>
        public static string Login_AccessDenied {
            get {
                return ResourceManager.GetString("Login_AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account is disabled. Please contact your administrator..
        /// </summary>
        public static string Login_AccountDisabled {
            get {
                return ResourceManager.GetString("Login_AccountDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account has been locked. Please try again later..
        /// </summary>
        public static string Login_AccountLockedTryAgain {
            get {
                return ResourceManager.GetString("Login_AccountLockedTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ADFS Login.
        /// </summary>
        public static string Login_AdfsLoginTitle {
            get {
                return ResourceManager.GetString("Login_AdfsLoginTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication code is required. Please check your email or contact support..
        /// </summary>
        public static string Login_AuthenticationCodeIsRequired {
            get {
                return ResourceManager.GetString("Login_AuthenticationCodeIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service temporarily unavailable. Please try again later..
        /// </summary>
        public static string Login_AuthenticationServiceError {
            get {
                return ResourceManager.GetString("Login_AuthenticationServiceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication method not supported in mobile app. Please contact administrator..
        /// </summary>
        public static string Login_AuthenticationServiceNotSupported {
            get {
                return ResourceManager.GetString("Login_AuthenticationServiceNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biometric login failed.
        /// </summary>
        public static string Login_BioLoginFailed {
            get {
                return ResourceManager.GetString("Login_BioLoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biometric Login.
        /// </summary>
        public static string Login_BiometricLogin {
            get {
                return ResourceManager.GetString("Login_BiometricLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel Biometric Login.
        /// </summary>
        public static string Login_CancelBioLogin {
            get {
                return ResourceManager.GetString("Login_CancelBioLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login was cancelled by the user..
        /// </summary>
        public static string Login_CanceledByUser {
            get {
                return ResourceManager.GetString("Login_CanceledByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel Password Change.
        /// </summary>
        public static string Login_CancelPasswordChange {
            get {
                return ResourceManager.GetString("Login_CancelPasswordChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error sending authentication email.
        /// </summary>
        public static string Login_ErrorSendingAuthenticationEmail {
            get {
                return ResourceManager.GetString("Login_ErrorSendingAuthenticationEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First and last name must be 2 characters minimum.
        /// </summary>
        public static string Login_FirstAndLastMinimum2Symbols {
            get {
                return ResourceManager.GetString("Login_FirstAndLastMinimum2Symbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First and last name are required.
        /// </summary>
        public static string Login_FirstAndLastNameRequired {
            get {
                return ResourceManager.GetString("Login_FirstAndLastNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid configuration. Please check your settings..
        /// </summary>
        public static string Login_InvalidConfiguration {
            get {
                return ResourceManager.GetString("Login_InvalidConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid username/password - Please try again..
        /// </summary>
        public static string Login_InvalidCredentials {
            get {
                return ResourceManager.GetString("Login_InvalidCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to verify your secure connection. Please install the latest version of the mobile app..
        /// </summary>
        public static string Login_InvalidSecuritySettings {
            get {
                return ResourceManager.GetString("Login_InvalidSecuritySettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please login in again with the new password..
        /// </summary>
        public static string Login_LoginAgainNewPassword {
            get {
                return ResourceManager.GetString("Login_LoginAgainNewPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login failed. Please try again..
        /// </summary>
        public static string Login_LoginFailed {
            get {
                return ResourceManager.GetString("Login_LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to receive authentication from provider. Please try again..
        /// </summary>
        public static string Login_NoAuthenticationFromProvider {
            get {
                return ResourceManager.GetString("Login_NoAuthenticationFromProvider", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license found. Please contact support..
        /// </summary>
        public static string Login_NoLicenseFound {
            get {
                return ResourceManager.GetString("Login_NoLicenseFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider did not return authentication token. Please try again..
        /// </summary>
        public static string Login_NoTokenReceived {
            get {
                return ResourceManager.GetString("Login_NoTokenReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password has changed, please re-login..
        /// </summary>
        public static string Login_PasswordChangedMessage {
            get {
                return ResourceManager.GetString("Login_PasswordChangedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please change your password at: .
        /// </summary>
        public static string Login_PasswordChangedSuccessfully {
            get {
                return ResourceManager.GetString("Login_PasswordChangedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password change failed. Please try again..
        /// </summary>
        public static string Login_PasswordChangeError {
            get {
                return ResourceManager.GetString("Login_PasswordChangeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please use normal login or contact administrator..
        /// </summary>
        public static string Login_PleaseLoginNormally {
            get {
                return ResourceManager.GetString("Login_PleaseLoginNormally", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provider authentication failed. Please try again..
        /// </summary>
        public static string Login_ProviderAuthenticationFailed {
            get {
                return ResourceManager.GetString("Login_ProviderAuthenticationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service error. Please try again later or contact support..
        /// </summary>
        public static string Login_ServiceError {
            get {
                return ResourceManager.GetString("Login_ServiceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login cancelled by user. Redirecting to login page. Please try again..
        /// </summary>
        public static string Login_UserCanceledLogin {
            get {
                return ResourceManager.GetString("Login_UserCanceledLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User name and client code are required.
        /// </summary>
        public static string Login_UserNameClientCodeRequired {
            get {
                return ResourceManager.GetString("Login_UserNameClientCodeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User not authenticated. Please try again..
        /// </summary>
        public static string Login_UserNotAuthenticated {
            get {
                return ResourceManager.GetString("Login_UserNotAuthenticated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abandon Entry?.
        /// </summary>
        public static string Manual_AbandonEntryQuestion {
            get {
                return ResourceManager.GetString("Manual_AbandonEntryQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Location?.
        /// </summary>
        public static string Message_ChangeLocation {
            get {
                return ResourceManager.GetString("Message_ChangeLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to check in - .
        /// </summary>
        public static string Message_CheckInFailed {
            get {
                return ResourceManager.GetString("Message_CheckInFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully checked in as .
        /// </summary>
        public static string Message_CheckInSuccessful {
            get {
                return ResourceManager.GetString("Message_CheckInSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username and PIN have been emailed to you.
        /// </summary>
        public static string Message_CredentialsEmailed {
            get {
                return ResourceManager.GetString("Message_CredentialsEmailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry saved.
        /// </summary>
        public static string Message_EntrySaved {
            get {
                return ResourceManager.GetString("Message_EntrySaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entry uploaded.
        /// </summary>
        public static string Message_EntryUploaded {
            get {
                return ResourceManager.GetString("Message_EntryUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scanned  items in this location group.
        /// </summary>
        public static string Message_ItemsScanned {
            get {
                return ResourceManager.GetString("Message_ItemsScanned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connection. Please check your internet connection..
        /// </summary>
        public static string Message_NoConnection {
            get {
                return ResourceManager.GetString("Message_NoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  - Nothing done!.
        /// </summary>
        public static string Message_NothingDone {
            get {
                return ResourceManager.GetString("Message_NothingDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing was found for your search criteria..
        /// </summary>
        public static string Message_NothingFound {
            get {
                return ResourceManager.GetString("Message_NothingFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline Scanning Setup in progress.  Click if a location is not automatically selected..
        /// </summary>
        public static string Message_OfflineLocation {
            get {
                return ResourceManager.GetString("Message_OfflineLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live Check-In is not available during normal business hours..
        /// </summary>
        public static string Message_OutOfRange {
            get {
                return ResourceManager.GetString("Message_OutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully Changed Your Password.
        /// </summary>
        public static string Message_PasswordChangeSuccessful {
            get {
                return ResourceManager.GetString("Message_PasswordChangeSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request a real-time check in/out for .
        /// </summary>
        public static string Message_RequestCheckIn {
            get {
                return ResourceManager.GetString("Message_RequestCheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a location to begin..
        /// </summary>
        public static string Message_RequireLocation {
            get {
                return ResourceManager.GetString("Message_RequireLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tap here if you wish to perform a live check in.
        /// </summary>
        public static string Message_TapToCheckIn {
            get {
                return ResourceManager.GetString("Message_TapToCheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo Changes?.
        /// </summary>
        public static string Message_UndoChangesQuestion {
            get {
                return ResourceManager.GetString("Message_UndoChangesQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        public static string Message_Upload {
            get {
                return ResourceManager.GetString("Message_Upload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press the Upload button and these Scans
        ///are saved for further processing on the server..
        /// </summary>
        public static string Message_Usage01 {
            get {
                return ResourceManager.GetString("Message_Usage01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet connection - Please check your connection and try again.
        /// </summary>
        public static string Message_Usage02 {
            get {
                return ResourceManager.GetString("Message_Usage02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No internet connection - Please check your connection and try again.
        /// </summary>
        public static string NoInternet {
            get {
                return ResourceManager.GetString("NoInternet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  - Nothing done!.
        /// </summary>
        public static string NothingDone {
            get {
                return ResourceManager.GetString("NothingDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Saved.
        /// </summary>
        public static string Phrase_Saved {
            get {
                return ResourceManager.GetString("Phrase_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please check your internet connection..
        /// </summary>
        public static string PleaseCheckYourInternetConnection {
            get {
                return ResourceManager.GetString("PleaseCheckYourInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please try again.
        /// </summary>
        public static string PleaseTryAgain {
            get {
                return ResourceManager.GetString("PleaseTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait ....
        /// </summary>
        public static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save your changes before leaving or swiping?.
        /// </summary>
        public static string Question_AskSaveChanges {
            get {
                return ResourceManager.GetString("Question_AskSaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to cancel?.
        /// </summary>
        public static string Question_CancelPasswordChange {
            get {
                return ResourceManager.GetString("Question_CancelPasswordChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to change the scan location?.
        /// </summary>
        public static string Scan_ConfirmLocationChange {
            get {
                return ResourceManager.GetString("Scan_ConfirmLocationChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Location Code.
        /// </summary>
        public static string Scan_InvalidLocationCode {
            get {
                return ResourceManager.GetString("Scan_InvalidLocationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid QR Code version.
        /// </summary>
        public static string Scan_InvalidQRCodeVersion {
            get {
                return ResourceManager.GetString("Scan_InvalidQRCodeVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location changed.
        /// </summary>
        public static string Scan_LocationChanged {
            get {
                return ResourceManager.GetString("Scan_LocationChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Scan Badge.
        /// </summary>
        public static string Scan_PleaseScanBadge {
            get {
                return ResourceManager.GetString("Scan_PleaseScanBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Scan Location.
        /// </summary>
        public static string Scan_PleaseScanLocation {
            get {
                return ResourceManager.GetString("Scan_PleaseScanLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Scan Location before badge.
        /// </summary>
        public static string Scan_PleaseScanLocationBeforeBadge {
            get {
                return ResourceManager.GetString("Scan_PleaseScanLocationBeforeBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan Location or Badge.
        /// </summary>
        public static string Scan_ScanBadgeOrLocation {
            get {
                return ResourceManager.GetString("Scan_ScanBadgeOrLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biometric Login.
        /// </summary>
        public static string Title_BiometricLogin {
            get {
                return ResourceManager.GetString("Title_BiometricLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check In.
        /// </summary>
        public static string Title_CheckIn {
            get {
                return ResourceManager.GetString("Title_CheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Error.
        /// </summary>
        public static string Title_DeleteError {
            get {
                return ResourceManager.GetString("Title_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string Title_Email {
            get {
                return ResourceManager.GetString("Title_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Title_Error {
            get {
                return ResourceManager.GetString("Title_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Errors Found.
        /// </summary>
        public static string Title_ErrorsFound {
            get {
                return ResourceManager.GetString("Title_ErrorsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string Title_FirstName {
            get {
                return ResourceManager.GetString("Title_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string Title_LastName {
            get {
                return ResourceManager.GetString("Title_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Changed.
        /// </summary>
        public static string Title_LocationChanged {
            get {
                return ResourceManager.GetString("Title_LocationChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Set.
        /// </summary>
        public static string Title_LocationSet {
            get {
                return ResourceManager.GetString("Title_LocationSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login Failed.
        /// </summary>
        public static string Title_LoginFailed {
            get {
                return ResourceManager.GetString("Title_LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mobile Phone.
        /// </summary>
        public static string Title_MobilePhone {
            get {
                return ResourceManager.GetString("Title_MobilePhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline Scans.
        /// </summary>
        public static string Title_OfflineScans {
            get {
                return ResourceManager.GetString("Title_OfflineScans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Organization.
        /// </summary>
        public static string Title_Orqanization {
            get {
                return ResourceManager.GetString("Title_Orqanization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out Of Range.
        /// </summary>
        public static string Title_OutOfRange {
            get {
                return ResourceManager.GetString("Title_OutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password Changed.
        /// </summary>
        public static string Title_PasswordChanged {
            get {
                return ResourceManager.GetString("Title_PasswordChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password Not Changed.
        /// </summary>
        public static string Title_PasswordNotChanged {
            get {
                return ResourceManager.GetString("Title_PasswordNotChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Confirm.
        /// </summary>
        public static string Title_PleaseConfirm {
            get {
                return ResourceManager.GetString("Title_PleaseConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Enter Password.
        /// </summary>
        public static string Title_PleaseEnterPassword {
            get {
                return ResourceManager.GetString("Title_PleaseEnterPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supervisor.
        /// </summary>
        public static string Title_Supervisor {
            get {
                return ResourceManager.GetString("Title_Supervisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Error.
        /// </summary>
        public static string Title_SystemError {
            get {
                return ResourceManager.GetString("Title_SystemError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Error.
        /// </summary>
        public static string Title_UploadError {
            get {
                return ResourceManager.GetString("Title_UploadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validation Error.
        /// </summary>
        public static string Title_ValidationError {
            get {
                return ResourceManager.GetString("Title_ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome.
        /// </summary>
        public static string Title_Welcome {
            get {
                return ResourceManager.GetString("Title_Welcome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the server..
        /// </summary>
        public static string UnableToConnectToServer {
            get {
                return ResourceManager.GetString("UnableToConnectToServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected items from upload?.
        /// </summary>
        public static string Upload_ConfirmDeleteItems {
            get {
                return ResourceManager.GetString("Upload_ConfirmDeleteItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm upload of selected items?.
        /// </summary>
        public static string Upload_ConfirmUploadItems {
            get {
                return ResourceManager.GetString("Upload_ConfirmUploadItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please login before uploading.
        /// </summary>
        public static string Upload_LoginToUpload {
            get {
                return ResourceManager.GetString("Upload_LoginToUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No items were deleted.
        /// </summary>
        public static string Upload_NothingDeleted {
            get {
                return ResourceManager.GetString("Upload_NothingDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No items were uploaded.
        /// </summary>
        public static string Upload_NothingUploaded {
            get {
                return ResourceManager.GetString("Upload_NothingUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0} of {1} items were deleted.
        /// </summary>
        public static string Upload_OnlyXofN_ItemsDeleted {
            get {
                return ResourceManager.GetString("Upload_OnlyXofN_ItemsDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only {0} of {1} items were uploaded.
        /// </summary>
        public static string Upload_OnlyXofN_ItemsUploaded {
            get {
                return ResourceManager.GetString("Upload_OnlyXofN_ItemsUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} item(s) deleted.
        /// </summary>
        public static string Upload_X_ItemsDeleted {
            get {
                return ResourceManager.GetString("Upload_X_ItemsDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} item(s) uploaded.
        /// </summary>
        public static string Upload_X_ItemsUploaded {
            get {
                return ResourceManager.GetString("Upload_X_ItemsUploaded", resourceCulture);
            }
        }
    }
}
