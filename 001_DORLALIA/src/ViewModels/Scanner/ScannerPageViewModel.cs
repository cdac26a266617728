/*
 * Drives the scanner page as a two-step flow: a location code is scanned first, then badges are
 * scanned and saved against that location. CheckLocationScan recognizes location URLs.
 * SetScannedLocationID decodes the location GUID from the URL and switches to Person mode on
 * success, or back to Location mode on failure. SaveScannedBadge follows the same upload-or-cache
 * path as manual entry, keyed by ScannedLocationID. CurrentScanMode's setter raises every property
 * derived from the mode, and ProcessingScan gates SetScannedTextValue so a new read cannot replace
 * the value being handled.
 */
using DORLALIA.DeviceDB.LocalTables;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.DatabaseHelpers;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.DeviceInteraction;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Services.Login;
using DORLALIA.Services.ReportIn;
using DORLALIA.ViewModels.Base;



namespace DORLALIA.ViewModels.Scanner
{
    public class ScannerPageViewModel : BaseViewModel
    {

        private IReportInService _reportInService;

        public System.Drawing.Rectangle ScannerWrapperBounds { get; } = new(1, 1, 250, 250);

        private bool _processingScan = false;
        public bool ProcessingScan { get => _processingScan; set => SetValue(ref _processingScan, value); }


        private bool _torchIsOn = false;
        public bool TorchIsOn { get => _torchIsOn; set { SetValue(ref _torchIsOn, value); OnPropertyChanged("TorchImageSource"); } }
        /// <summary>
        /// Shows FlashOff while the torch is on and FlashOn while it is off.
        /// </summary>
        public ImageSource TorchImageSource => TorchIsOn ? AppImages.FlashOff : AppImages.FlashOn;


        public bool ScanningPerson => CurrentScanMode == ScanMode.Person;
        public bool ScanningLocation => CurrentScanMode == ScanMode.Location;

        /// <summary>
        /// Location mode shows the finished-scanning text, and Person mode offers scanning a new
        /// location.
        /// </summary>
        public string FinishedButtonText => ScanningLocation ? Resources.Localization.AppStrings.Button_FinishedScanning : Resources.Localization.AppStrings.Button_ScanNewLocation;

        public string ScanInstructions => ScanningLocation ? Resources.Localization.AppStrings.Scan_PleaseScanLocation : Resources.Localization.AppStrings.Scan_ScanBadgeOrLocation;

        /// <summary>
        /// Starts in Location mode with an empty ScannedLocationID, matching the first step of the
        /// flow.
        /// </summary>
        private ScanMode _currentScanMode = ScanMode.Location;
        public ScanMode CurrentScanMode { get => _currentScanMode; set { SetValue(ref _currentScanMode, value); OnPropertyChanged("ScanningLocation"); OnPropertyChanged("ScanningPerson"); OnPropertyChanged("ScanInstructions"); OnPropertyChanged("FinishedButtonText"); } }

        public Color ContinuousScanTextColor { get
            {
                // Black while continuous scanning is on and grey (#808080) while it is off.
                return _continuousScanning ? Colors.Black : Color.FromArgb("#808080");
            } }
        public FontAttributes ContinuousScanFontAttributes { get
            {
                return _continuousScanning ? FontAttributes.Bold : FontAttributes.None;
            } }

        private bool _continuousScanning = false;
        /// <summary>
        /// The setter assigns and raises without an equality check, so every set notifies the view
        /// even when the value is unchanged. The two style properties are raised with it because
        /// they read the same field.
        /// </summary>
        public bool ContinuousScanning
        { 
            get
            {
                return _continuousScanning;
            } 
            set
            {
                _continuousScanning = value;
                OnPropertyChanged("ContinuousScanTextColor");
                OnPropertyChanged("ContinuousScanFontAttributes");
                OnPropertyChanged("ContinuousScanning");
            }
        }


        private string _scannedTextValue = string.Empty;
        public string ScannedTextValue
        {
            get
            {
                return _scannedTextValue;
            }
            set
            {
                // NothingScanned and SomethingScanned have no backing fields, so they are raised
                // here whenever the text changes.
                _scannedTextValue = value;
                OnPropertyChanged("ScannedTextValue");
                OnPropertyChanged("NothingScanned");
                OnPropertyChanged("SomethingScanned");
                OnPropertyChanged("ScannerWrapperBounds");
            }
        }
#pragma warning disable CS8619 // Nullability of reference types in value doesn't match target type.
        public Guid ScannedLocationID { get => _scannedLocationID; set => SetValue(ref _scannedLocationID, value); }
#pragma warning restore CS8619 // Nullability of reference types in value doesn't match target type.
        public string ScannedBadgeID { get => _scannedBadgeID; set => SetValue(ref _scannedBadgeID, value); }

        public bool SomethingScanned { get { return !NothingScanned; } }
        public bool NothingScanned { get { return String.IsNullOrEmpty(ScannedTextValue); } }

        private Guid _scannedLocationID = Guid.Empty;
        private string _scannedBadgeID = string.Empty;

        private Color _scannerMidPageLineColor = Colors.Black;
        public Color ScannerMidPageLineColor { get => _scannerMidPageLineColor; set => SetValue(ref _scannerMidPageLineColor, value); }

        public ScannerPageViewModel()
        {
            _reportInService = App.Resolve<IReportInService>();
        }


        /// <summary>
        /// The check ignores case: the value must start with "http", which also covers https, and
        /// contain the expected scan-link host. A null value throws inside the try and yields
        /// false.
        /// </summary>
        public bool CheckLocationScan(string scannedValue)
        {
            bool isLocationScan = false;
            try
            {
                //need to see if the value is a url and the valid dorlalia url
                string scannedLower = scannedValue.ToLower();
                isLocationScan = scannedLower.StartsWith("http") && scannedLower.Contains("scanlinks.example");
            }
            catch (Exception)
            {
                isLocationScan = false;
            }

            return isLocationScan;
        }


        /// <summary>
        /// Takes the text after the last '/' as Base64, decodes it as UTF-8 and splits it on ':'.
        /// The second field must parse as a GUID. Invalid Base64, fewer than two fields, or a
        /// non-GUID second field all end as failure. E.g. a URL with a trailing '/' leaves an empty
        /// segment, which decodes to an empty string with no second field, so the method fails.
        /// </summary>
        public bool SetScannedLocationID(string scannedValue)
        {
            bool success = false;
            Guid newGuid = Guid.Empty;
            try
            {
                string[] fullLocationID = scannedValue.Split('/');
                string newGuidString = fullLocationID[fullLocationID.Length - 1];
                var decodedBytes = Convert.FromBase64String(newGuidString);
                var decodedString = System.Text.Encoding.UTF8.GetString(decodedBytes);
                string[] decodedIDs = decodedString.Split(':');
                string clientCode = decodedIDs[0];
                success = Guid.TryParse(decodedIDs[1], out newGuid);
            }
            catch (Exception)
            {
                success = false;
            }

            OnPropertyChanged("ScannedLocationID");


            // Success moves to Person mode. Failure clears the location and returns to Location
            // mode, so a bad code also discards a location scanned earlier.
            if (success)
            {
                ScannedLocationID = newGuid;
                SetPersonScanMode();
            }
            else
            {
                ScannedLocationID = Guid.Empty;
                SetLocationScanMode();
            }
            return success;
        }

        /// <summary>
        /// The badge is saved against whatever ScannedLocationID holds, so callers should have set
        /// a location first. The outcomes match manual entry: Uploaded, UploadFailedSavedToCache,
        /// SavedToCache, or Invalid when nothing was stored or an exception was logged.
        /// </summary>
        public async Task<SaveStatus> SaveScannedBadge(string scannedBadgeID)
        {
            SaveStatus status = SaveStatus.Invalid;
            var success = false;
            try
            {
                var item = new ReportInItem();
                item.LocationID = ScannedLocationID;
                item.BadgeID = scannedBadgeID;
                item.ScanTime = DateTime.UtcNow;

                if (IsConnected && Settings.IsLoggedIn)
                {
                    success = await _reportInService.UploadReportInItem(item);

                    if (success)
                    {
                        status = SaveStatus.Uploaded;
                    }
                    else
                    {
                        int newID = ReportInItems.Save(item);
                        success = newID > 0;
                        if (success)
                        {
                            status = SaveStatus.UploadFailedSavedToCache;
                        }
                    }
                }
                else
                {
                    int newID = ReportInItems.Save(item);
                    success = newID > 0;
                    if (success)
                    {
                        status = SaveStatus.SavedToCache;
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                ErrLog.Log(ex, "C:\\src\\ReportIn_Mobile\\DORLALIA\\DORLALIA\\ViewModels\\Scanner\\ScannerPageViewModel.cs", "SaveScannedBadge");
            }
            return status;
        }

        



        public void SetLocationScanMode()
        {
            CurrentScanMode = ScanMode.Location;
        }

        public void SetPersonScanMode()
        {
            CurrentScanMode = ScanMode.Person;
        }

        public void ToggleTorch()
        {
            TorchIsOn = !TorchIsOn;
        }

        public void ToggleCurrentScanMode()
        {
            // Flips between the two modes without touching ScannedLocationID.
            CurrentScanMode = CurrentScanMode == ScanMode.Location ? ScanMode.Person : ScanMode.Location;
        }



        public void PlaySoundAndVibrate()
        {
            // Task.Run only queues a hop back to the main thread, where the vibration and the
            // default notification sound run. This method returns at once without waiting for
            // either.
            Task.Run(new Action(() =>
            {
#pragma warning disable CA1416 // Validate platform compatibility
                MainThread.BeginInvokeOnMainThread(new Action(() =>
                {
                    SystemFunctions.DeviceVibrate(2);
                    SystemFunctions.PlayDeviceDefaultNotificationSound();
                }));
#pragma warning restore CA1416 // Validate platform compatibility
            }));
        }


        public void SetScannedTextValue(string scannedText)
        {
            // Reads that arrive while ProcessingScan is true are dropped, not queued. Callers must
            // set and clear ProcessingScan around their handling of a scan.
            if(!ProcessingScan)
            {
                ScannedTextValue = scannedText;
            }
        }

    }
}
