/*
 * Exposes persisted app settings as static properties over the MAUI Preferences store, each kept
 * under a key equal to its property name, with the access token kept in secure storage instead.
 * Settings repeats a subset of AppSettings' members under the same names, so both classes read and
 * write the same stored values. Unset values read back as their defaults: empty strings, false,
 * Guid.Empty or DateTime.MinValue, which is also what every property returns after either
 * ClearAll. Neither class holds fields, so each access goes to the store.
 */
using Microsoft.Maui.Storage;

namespace DORLALIA.Helpers.AppSettings
{
    public static class AppSettings
    {
        /// <summary>
        /// Keys come from nameof, so renaming a property changes its key and leaves the value
        /// stored under the old name unread; the same-named member in Settings must be renamed
        /// alongside it.
        /// </summary>
        public static string CurrentDomain
        {
            get => Preferences.Get(nameof(CurrentDomain), string.Empty);
            set => Preferences.Set(nameof(CurrentDomain), value);
        }

        /// <summary>
        /// Kept in secure storage, not in the Preferences store.
        /// </summary>
        public static string AccessToken
        {
            // Blocks the calling thread until the async platform lookup completes; a missing entry
            // comes back null and reads as an empty string.
            get => SecureStorage.Default.GetAsync(nameof(AccessToken)).GetAwaiter().GetResult() ?? string.Empty;
            // A null value is stored as an empty string, and the write also blocks until it
            // finishes, so a read right after a set sees the new value.
            set => SecureStorage.Default.SetAsync(nameof(AccessToken), value ?? string.Empty).GetAwaiter().GetResult();
        }

        public static string Biometrics1
        {
            get => Preferences.Get(nameof(Biometrics1), string.Empty);
            set => Preferences.Set(nameof(Biometrics1), value);
        }

        public static string Biometrics2
        {
            get => Preferences.Get(nameof(Biometrics2), string.Empty);
            set => Preferences.Set(nameof(Biometrics2), value);
        }

        public static string ClientCode
        {
            get => Preferences.Get(nameof(ClientCode), string.Empty);
            set => Preferences.Set(nameof(ClientCode), value);
        }

        /// <summary>
        /// ClientCodeLogin, LastClientCode and ClientCode are three independent keys; writing one
        /// does not update the others.
        /// </summary>
        public static string ClientCodeLogin
        {
            get => Preferences.Get(nameof(ClientCodeLogin), string.Empty);
            set => Preferences.Set(nameof(ClientCodeLogin), value);
        }

        public static DateTime ExpireDate
        {
            // Returns DateTime.MinValue when no expiry has been stored, so comparing it against
            // the current time treats an unset date as already past.
            get => Preferences.Get(nameof(ExpireDate), DateTime.MinValue);
            set => Preferences.Set(nameof(ExpireDate), value);
        }

        public static bool HasConfirmedShare
        {
            get => Preferences.Get(nameof(HasConfirmedShare), false);
            set => Preferences.Set(nameof(HasConfirmedShare), value);
        }

        public static bool HasConfirmedTwoAuth
        {
            get => Preferences.Get(nameof(HasConfirmedTwoAuth), false);
            set => Preferences.Set(nameof(HasConfirmedTwoAuth), value);
        }

        public static bool HasLicense
        {
            get => Preferences.Get(nameof(HasLicense), false);
            set => Preferences.Set(nameof(HasLicense), value);
        }

        /// <summary>
        /// IsLoggedIn is a stored flag set independently of AccessToken; neither property reads the
        /// other.
        /// </summary>
        public static bool IsLoggedIn
        {
            get => Preferences.Get(nameof(IsLoggedIn), false);
            set => Preferences.Set(nameof(IsLoggedIn), value);
        }

        public static bool IsShared
        {
            get => Preferences.Get(nameof(IsShared), false);
            set => Preferences.Set(nameof(IsShared), value);
        }

        public static bool IsSSO
        {
            get => Preferences.Get(nameof(IsSSO), false);
            set => Preferences.Set(nameof(IsSSO), value);
        }

        public static string LastClientCode
        {
            get => Preferences.Get(nameof(LastClientCode), string.Empty);
            set => Preferences.Set(nameof(LastClientCode), value);
        }

        public static string LocalizationCode
        {
            get => Preferences.Get(nameof(LocalizationCode), string.Empty);
            set => Preferences.Set(nameof(LocalizationCode), value);
        }

        public static bool UnauthorizeOccured
        {
            get => Preferences.Get(nameof(UnauthorizeOccured), false);
            set => Preferences.Set(nameof(UnauthorizeOccured), value);
        }

        /// <summary>
        /// Preferences has no Guid overload, so the value round-trips through its string form.
        /// </summary>
        public static Guid UserID
        {
            get
            {
                Guid userID = Guid.Empty;
                // A missing key yields the empty GUID's string, and text that does not parse also
                // ends as Guid.Empty, because TryParse sets its out value to Guid.Empty on
                // failure.
                Guid.TryParse(Preferences.Get(nameof(UserID), Guid.Empty.ToString()), out userID);
                return userID;
            }

            // Written in Guid's default format, 32 hex digits in 8-4-4-4-12 hyphenated groups,
            // which the getter parses back.
            set => Preferences.Set(nameof(UserID), value.ToString());
        }

        public static string Username
        {
            get => Preferences.Get(nameof(Username), string.Empty);
            set => Preferences.Set(nameof(Username), value);
        }

        public static bool UseCheckinSurvey
        {
            get => Preferences.Get(nameof(UseCheckinSurvey), false);
            set => Preferences.Set(nameof(UseCheckinSurvey), value);
        }

        public static string UserEmail
        {
            get => Preferences.Get(nameof(UserEmail), string.Empty);
            set => Preferences.Set(nameof(UserEmail), value);
        }

        public static string UserFirstName
        {
            get => Preferences.Get(nameof(UserFirstName), string.Empty);
            set => Preferences.Set(nameof(UserFirstName), value);
        }

        /// <summary>
        /// UserFullName is its own key, not built from UserFirstName and UserLastName, so updating
        /// the parts leaves it unchanged.
        /// </summary>
        public static string UserFullName
        {
            get => Preferences.Get(nameof(UserFullName), string.Empty);
            set => Preferences.Set(nameof(UserFullName), value);
        }

        public static string UserLastName
        {
            get => Preferences.Get(nameof(UserLastName), string.Empty);
            set => Preferences.Set(nameof(UserLastName), value);
        }

        public static string UserPhone
        {
            get => Preferences.Get(nameof(UserPhone), string.Empty);
            set => Preferences.Set(nameof(UserPhone), value);
        }

        public static bool AutoSaveChanges
        {
            get => Preferences.Get(nameof(AutoSaveChanges), false);
            set => Preferences.Set(nameof(AutoSaveChanges), value);
        }

        public static Guid SessionID
        {
            get
            {
                var storedId = Preferences.Get(nameof(SessionID), Guid.Empty.ToString());
                // Same fallback as UserID, written out explicitly: an unparseable stored value
                // gives Guid.Empty.
                if (!Guid.TryParse(storedId, out var guid))
                    guid = Guid.Empty;

                return guid;
            }
            set => Preferences.Set(nameof(SessionID), value.ToString());
        }

        /// <summary>
        /// Clears every key in the default store and in secure storage, not only these properties,
        /// and so also everything Settings exposes.
        /// </summary>
        public static void ClearAll()
        {
            Preferences.Clear();
            // RemoveAll is synchronous, so the access token is gone by the time ClearAll returns.
            SecureStorage.Default.RemoveAll();
        }
    }

    /// <summary>
    /// Settings declares no keys of its own: each member maps to the same stored entry as the
    /// same-named AppSettings member, so a write through one class is read back through the other.
    /// Members such as LocalizationCode or UserEmail exist only in AppSettings.
    /// </summary>
    public static class Settings
    {
        public static string CurrentDomain
        {
            get => Preferences.Get(nameof(CurrentDomain), string.Empty);
            set => Preferences.Set(nameof(CurrentDomain), value);
        }

        /// <summary>
        /// Kept in secure storage, not in the Preferences store.
        /// </summary>
        public static string AccessToken
        {
            // Same blocking read against the same secure-storage key as AppSettings.AccessToken.
            get => SecureStorage.Default.GetAsync(nameof(AccessToken)).GetAwaiter().GetResult() ?? string.Empty;
            set => SecureStorage.Default.SetAsync(nameof(AccessToken), value ?? string.Empty).GetAwaiter().GetResult();
        }

        public static string Biometrics1
        {
            get => Preferences.Get(nameof(Biometrics1), string.Empty);
            set => Preferences.Set(nameof(Biometrics1), value);
        }

        public static string Biometrics2
        {
            get => Preferences.Get(nameof(Biometrics2), string.Empty);
            set => Preferences.Set(nameof(Biometrics2), value);
        }

        public static string ClientCode
        {
            get => Preferences.Get(nameof(ClientCode), string.Empty);
            set => Preferences.Set(nameof(ClientCode), value);
        }

        public static DateTime ExpireDate
        {
            get => Preferences.Get(nameof(ExpireDate), DateTime.MinValue);
            set => Preferences.Set(nameof(ExpireDate), value);
        }

        public static bool HasConfirmedShare
        {
            get => Preferences.Get(nameof(HasConfirmedShare), false);
            set => Preferences.Set(nameof(HasConfirmedShare), value);
        }

        public static bool HasConfirmedTwoAuth
        {
            get => Preferences.Get(nameof(HasConfirmedTwoAuth), false);
            set => Preferences.Set(nameof(HasConfirmedTwoAuth), value);
        }

        public static bool HasLicense
        {
            get => Preferences.Get(nameof(HasLicense), false);
            set => Preferences.Set(nameof(HasLicense), value);
        }

        public static bool IsLoggedIn
        {
            get => Preferences.Get(nameof(IsLoggedIn), false);
            set => Preferences.Set(nameof(IsLoggedIn), value);
        }

        public static bool IsShared
        {
            get => Preferences.Get(nameof(IsShared), false);
            set => Preferences.Set(nameof(IsShared), value);
        }

        public static bool IsSSO
        {
            get => Preferences.Get(nameof(IsSSO), false);
            set => Preferences.Set(nameof(IsSSO), value);
        }

        public static string LastClientCode
        {
            get => Preferences.Get(nameof(LastClientCode), string.Empty);
            set => Preferences.Set(nameof(LastClientCode), value);
        }

        public static bool UnauthorizeOccured
        {
            get => Preferences.Get(nameof(UnauthorizeOccured), false);
            set => Preferences.Set(nameof(UnauthorizeOccured), value);
        }

        public static Guid UserID
        {
            get
            {
                Guid userID = Guid.Empty;
                // Shares the UserID key and its Guid.Empty fallback with AppSettings.UserID.
                Guid.TryParse(Preferences.Get(nameof(UserID), Guid.Empty.ToString()), out userID);
                return userID;
            }

            set => Preferences.Set(nameof(UserID), value.ToString());
        }

        public static string Username
        {
            get => Preferences.Get(nameof(Username), string.Empty);
            set => Preferences.Set(nameof(Username), value);
        }

        /// <summary>
        /// Wipes the same stores as AppSettings.ClearAll.
        /// </summary>
        public static void ClearAll()
        {
            Preferences.Clear();
            SecureStorage.Default.RemoveAll();
        }
    }
}
