/*
 * Collects a visitor's name and contact details typed by hand for a location that was already
 * scanned, and saves them as one report-in record. The scanned client code and location ID come in
 * through the constructor and are kept after each save, so several people can be entered for the
 * same location. IsDataValid sets DataIsValid, which in turn drives the save button's text colour.
 * SaveData writes a ReportInItem with an empty badge ID to the local table, starts the upload
 * manager, and clears the typed fields only when the local save succeeded.
 */
using CommunityToolkit.Mvvm.Input;
using DORLALIA.DeviceDB;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.AppMessaging.Messages;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Models.Person;
using DORLALIA.Resources.Localization;
using DORLALIA.Services.Login;
using DORLALIA.Services.Person;
using DORLALIA.Services.ReportIn;
using DORLALIA.ViewModels.Base;

namespace DORLALIA.ViewModels.Entry
{
    public class ManualEntryPageViewModel : BaseViewModel
    {
        IReportInService _reportInService;
        
        public string FName { get => _fname;
            set => SetValue(ref _fname, value);
        }
        public string LName { get => _lname; set => SetValue(ref _lname, value); }
        public string MobilePhone { get => _mobilePhone; set => SetValue(ref _mobilePhone, value); }
        public string Email { get => _email; set => SetValue(ref _email, value); }
        public string Organization { get => _organization; set => SetValue(ref _organization, value); }
        public string Supervisor { get => _supervisor; set => SetValue(ref _supervisor, value); }
        public Guid ScannedLocationID { get => _scannedLocationID; set => SetValue(ref _scannedLocationID, value); }
        public string ScannedClientCode { get => _scannedClientCode; set => SetValue(ref _scannedClientCode, value); }
        
        public Color SaveButtonTextColor
        {
            get
            {
                // Computed on every read, so it only updates on screen because the DataIsValid
                // setter raises a change for it.
                return DataIsValid ? AppColors.DefaultButtonText : AppColors.DefaultButtonDisabledText;
            }
        }
        public bool DataIsValid { get => _dataIsValid; 
            set 
            { 
                SetValue(ref _dataIsValid, value); 
                // Without this notification the button would keep its old enabled or disabled
                // colour after validation changes.
                OnPropertyChanged("SaveButtonTextColor");
            } 
        }

        public string ToastText { get => _toastText; set => SetValue(ref _toastText, value); }
        /// <summary>
        /// These backing fields are public, but writing to them directly skips SetValue and raises
        /// no property change, so bound views would not update.
        /// </summary>
        public string _fname = string.Empty;
        public string _lname  = string.Empty;
        public string _mobilePhone  = string.Empty;
        public string _email  = string.Empty;
        public string _organization  = string.Empty;
        public string _supervisor  = string.Empty;
        public Guid _scannedLocationID = Guid.Empty;
        public string _scannedClientCode = string.Empty;
        private bool _dataIsValid = false;
        private string _toastText = string.Empty;

        public ManualEntryPageViewModel(string scannedClientCode, Guid scannedLocationID)
        {
            _reportInService = App.Resolve<IReportInService>();
            ScannedLocationID = scannedLocationID;
            ScannedClientCode = scannedClientCode;
            // Runs validation once at start, so with empty names DataIsValid begins false and the
            // save button shows its disabled colour.
            this.IsDataValid();
        }

        /// <summary>
        /// Both names must be non-empty and at least two characters long; for example "Al" and "Li"
        /// pass while "A" fails. Whitespace counts, so two spaces also pass. The other fields are
        /// optional.
        /// </summary>
        public bool IsDataValid()
        {
            bool isValid = true;
            if(string.IsNullOrEmpty(FName) || string.IsNullOrEmpty(LName) )
            {
                isValid = false;
            } else if (FName.Length < 2 || LName.Length < 2)
            {
                isValid = false;
            }
            DataIsValid = isValid;
            return isValid;
        }

        /// <summary>
        /// The form starts empty and is cleared after each save, so any text typed is a change.
        /// </summary>
        public bool HasDataChanged()
        {
            // Whitespace-only text counts as a change, and the scanned location and client code
            // are not checked because they are never cleared.
            return new[] { FName, LName, MobilePhone, Email, Organization, Supervisor }.Any(v => !string.IsNullOrEmpty(v));
        }



        /// <summary>
        /// Returns the SaveStatus as an int together with a message. If Save returns 0 without
        /// throwing, the status stays Invalid while the message stays OK. The method contains no
        /// await, so all of its work runs before the returned task completes.
        /// </summary>
        public async Task<Tuple<int, string>> SaveData()
        {
            SaveStatus status = SaveStatus.Invalid;
            bool success = false;
            string msg = AppStrings.OK;
            try
            {
                ReportInItem item = new ReportInItem();
                item.ClientCode = ScannedClientCode;
                item.LocationID = ScannedLocationID;
                // The empty badge ID and the filled name fields set this record apart from badge
                // scans, which carry a badge ID and no names.
                item.BadgeID = string.Empty;
                item.ScanTime = DateTime.UtcNow;
                item.FName = FName;
                item.LName = LName;
                item.Organization = Organization;
                item.MobilePhone = MobilePhone;
                item.Supervisor = Supervisor;
                item.Email = Email;
                try
                {
                    // Save returns the new row ID, and any positive value is taken as success.
                    int newID = LocalTables.ReportInItems.Save(item);
                    success = newID > 0;
                    if(success)
                    {
                        status = SaveStatus.SavedToCache;
                    }
                } catch (Exception ex)
                {
                    Helpers.ErrorLog.ErrLog.Log("ManualEntryPageViewModel", "SaveData", ex);
                    status = SaveStatus.LocalSaveException;
                    success = false;
                    msg = ex.Message; 
                }
                // Sits outside the inner try, so an upload is started even after a failed local
                // save. If this call throws, the outer catch reports GeneralException and the form
                // is kept, even though the row was already saved.
                App.UploadManager.StartUpload();

            } catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ManualEntryPageViewModel", "SaveData", ex);
                status = SaveStatus.GeneralException;
                success = false;
                msg = ex.Message;
            }
            if (success)
            {
                // A failed save leaves the typed values in place so the user can retry.
                ResetEntryData();
            }
            return new Tuple<int, string>((int)status, msg);
        }


        /// <summary>
        /// Clears only the six typed fields, then re-runs validation so the save button goes back
        /// to its disabled colour.
        /// </summary>
        private void ResetEntryData()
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
