/*
 * Collects a person's details by hand for a scanned location and saves them as a report-in record
 * with an empty badge ID. IsDataValid sets DataIsValid from the first and last names. The
 * constructor runs it once, so a blank form starts invalid. SaveData uploads when online and
 * logged in, and falls back to the local ReportInItems table when the upload fails or the device
 * is offline. It returns which path succeeded as a SaveStatus, and after any successful save the
 * form is cleared and revalidated.
 */
using DORLALIA.DeviceDB.LocalTables;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.DatabaseHelpers;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Services.ReportIn;
using DORLALIA.ViewModels.Base;



namespace DORLALIA.ViewModels.Scanner
{
    public class ManualEntryPageViewModel : BaseViewModel
    {
        private IReportInService _reportInService;

        /// <summary>
        /// Only FName and LName take part in validation. The other fields may stay empty and are
        /// saved as entered.
        /// </summary>
        public string FName { get => _fname; set => SetValue(ref _fname, value); }
        public string LName { get => _lname; set => SetValue(ref _lname, value); }
        public string MobilePhone { get => _mobilePhone; set => SetValue(ref _mobilePhone, value); }
        public string Email { get => _email; set => SetValue(ref _email, value); }
        public string Organization { get => _organization; set => SetValue(ref _organization, value); }
        public string Supervisor { get => _supervisor; set => SetValue(ref _supervisor, value); }
        public Guid ScannedLocationID { get => _scannedLocationID; set => SetValue(ref _scannedLocationID, value); }

        private bool _dataIsValid = false;
        public bool DataIsValid { get => _dataIsValid; set => SetValue(ref _dataIsValid, value); }


        #region SaveNotification
        private string _toastText = string.Empty;
        public string ToastText { get => _toastText; set => SetValue(ref _toastText, value); }
        #endregion


        /// <summary>
        /// These backing fields are public, so writing to them directly skips change notification
        /// and does not update DataIsValid.
        /// </summary>
        public string _fname = string.Empty;
        public string _lname = string.Empty;
        public string _mobilePhone = string.Empty;
        public string _email = string.Empty;
        public string _organization = string.Empty;
        public string _supervisor = string.Empty;
        public Guid _scannedLocationID = Guid.Empty;

        public ManualEntryPageViewModel(Guid scannedLocationID)
        {
            _reportInService = App.Resolve<IReportInService>();

            ScannedLocationID = scannedLocationID;
            IsDataValid();
        }



        /// <summary>
        /// Both names need at least 2 characters. E.g. "Al"/"Wu" passes and "A"/"Wu" fails. The
        /// empty check runs first, so the length check never sees a null. The result is both stored
        /// in DataIsValid and returned.
        /// </summary>
        public bool IsDataValid()
        {
            bool isValid = true;
            if (string.IsNullOrEmpty(FName) || string.IsNullOrEmpty(LName))
            {
                isValid = false;
            }
            else if (FName.Length < 2 || LName.Length < 2)
            {
                isValid = false;
            }

            DataIsValid = isValid;
            return isValid;
        }

        public bool HasDataChanged()
        {
            bool hasChanged = false;

            return hasChanged;
        }


        /// <summary>
        /// Status starts as Invalid and stays so when neither the upload nor the local save
        /// succeeds, or when an exception is thrown. Exceptions are logged here and not rethrown.
        /// </summary>
        public async Task<SaveStatus> SaveData()
        {
            SaveStatus status = SaveStatus.Invalid;
            var success = false;
            try
            {
                var item = new ReportInItem();
                item.LocationID = ScannedLocationID;
                item.BadgeID = string.Empty;
                // The scan time is taken in UTC at the moment of saving.
                item.ScanTime = DateTime.UtcNow;

                item.FName = FName;
                item.LName = LName;
                item.Organization = Organization;
                item.MobilePhone = MobilePhone;
                item.Supervisor = Supervisor;
                item.Email = Email;


                // IsConnected comes from the base view model. A network attempt needs both it and
                // a logged-in session.
                if (IsConnected && Settings.IsLoggedIn)
                {
                    success = await _reportInService.UploadReportInItem(item);

                    if (success)
                    {
                        status = SaveStatus.Uploaded;
                    }
                    else
                    {
                        // When the upload fails the record goes to the local table, and a positive
                        // row ID counts as stored. That gives UploadFailedSavedToCache, so callers
                        // can tell it apart from a plain offline save.
                        int newID = ReportInItems.Save(item);
                        success = newID > 0;
                        if(success)
                        {
                            status = SaveStatus.UploadFailedSavedToCache;
                        }
                    }
                }
                else
                {
                    int newID = ReportInItems.Save(item);
                    success = newID > 0;
                    if(success)
                    {
                        status = SaveStatus.SavedToCache;
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                ErrLog.Log(ex, "C:\\src\\ReportIn_Mobile\\DORLALIA\\DORLALIA\\ViewModels\\Scanner\\ManualEntryPageViewModel.cs", "SaveData");
            }

            // Fields are cleared only when the record reached the server or the table, so a failed
            // save keeps the entry on screen.
            if(success)
            {
                ResetData();
            }

            return status;
        }


        /// <summary>
        /// ScannedLocationID is left as is, so more people can be entered for the same location.
        /// The closing IsDataValid call sets DataIsValid back to false.
        /// </summary>
        private void ResetData()
        {
            FName = string.Empty;
            LName = string.Empty;
            Organization = string.Empty;
            MobilePhone = string.Empty;
            Supervisor = string.Empty;
            Email = string.Empty;
            IsDataValid();
        }

    }
}
