/*
 * Drives the scanner page, which switches between a location mode that expects a location QR code
 * and a person mode that accepts badge scans. The current mode and scanned location live in
 * ScanState, not in this instance. GetScanType sorts a raw value into a location code, a legacy
 * code, an invalid value or a plain badge. SetScannedLocationID parses a location URL, loads or
 * creates App.Location, checks the GPS fence and switches to person mode. SaveScannedBadge writes
 * a ReportInItem to the local table and sends a message to start an upload. Most properties are
 * computed, and each setter raises changes for the properties that depend on it.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using DORLALIA.DeviceDB;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.AppMessaging.Messages;
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Styles.Base;
using DORLALIA.Models.Location;
using DORLALIA.Resources.Localization;
using DORLALIA.Services.Locations;
using DORLALIA.Services.ReportIn;
using DORLALIA.ViewModels.Base;

namespace DORLALIA.ViewModels.Entry
{
    public class ScannerPageViewModel : BaseViewModel
    {
        IReportInService _reportInService;
        ILocationService _locationService;
        /// <summary>
        /// Hides the status area when there is no text, instead of leaving an empty box on screen.
        /// </summary>
        public double StatusOpacity => string.IsNullOrEmpty(StatusText) ? 0 : 1;
        public string StatusText { get => _statusText;
            set 
            { 
                SetValue(ref _statusText, value);
                OnPropertyChanged("StatusOpacity");
            }
        }
        public string ToastText { get => _toastText; set => SetValue(ref _toastText, value); }
        public double ScanLineWidth => BaseDimensions.ScreenWidth - 50;
        /// <summary>
        /// Empty while nothing has been scanned; after three saved scans it reads "3" followed by
        /// the localized items-scanned phrase.
        /// </summary>
        public string ScanCountText => ScanCount > 0 ? $"{ScanCount} {AppStrings.Message_ItemsScanned}" : "";
        public bool ScanCountIsVisible => ScanCount > 0;
        public int ScanCount { get => _scanCount; 
            set 
            { 
                SetValue(ref _scanCount, value);
                OnPropertyChanged("ScanCountText");
                OnPropertyChanged("ScanCountIsVisible");
            }
        }

        public string SaveCountText => $"{SaveCount} {AppStrings.Phrase_Saved}";
        public bool SaveCountIsVisible => SaveCount > 0;
        public int SaveCount { get => _saveCount;
            set 
            { 
                SetValue(ref _saveCount, value);
                OnPropertyChanged("SaveCountText");
                OnPropertyChanged("SaveCountIsVisible");
            }
        }
        /// <summary>
        /// Shows the icon for the action a tap will perform, so the flash-off image appears while
        /// the torch is on.
        /// </summary>
        public ImageSource TorchImageSource => TorchIsOn ? AppImages.FlashOff : AppImages.FlashOn;
        public bool TorchIsOn
        {
            get => _torchIsOn; 
            set
            {
                SetValue(ref _torchIsOn, value);
                OnPropertyChanged("TorchImageSource");
            }
        }
        public bool ScanningPerson => ScanState.ScanningPerson;
        public bool ScanningLocation => ScanState.ScanningLocation;
        /// <summary>
        /// In location mode the button offers to finish scanning; in person mode it offers to scan
        /// a new location.
        /// </summary>
        public string FinishedButtonText => ScanningLocation ? AppStrings.Button_FinishedScanning : AppStrings.Button_ScanNewLocation;
        public string ScanInstructions => ScanningLocation ? AppStrings.Scan_PleaseScanLocation : AppStrings.Scan_PleaseScanBadge;    
        public ScanMode CurrentScanMode
        {
            get { return ScanState.CurrentScanMode; }
            set
            {
                // Writes through ScanState by reference, so the mode is shared with every other
                // reader of ScanState. All properties that depend on the mode are then refreshed.
                SetValue(ref ScanState.CurrentScanMode, value);
                OnPropertyChanged("ScanningLocation");
                OnPropertyChanged("ScanningPerson");
                OnPropertyChanged("ScanInstructions");
                OnPropertyChanged("FinishedButtonText");
                OnPropertyChanged("ShowManualEntry");
                OnPropertyChanged("ShowBrowsePerson");
            }
        }
        /// <summary>
        /// Hidden while scanning a location. In person mode it defaults to shown when App.Location
        /// is null, otherwise it follows the location's ManualEntry flag.
        /// </summary>
        public bool ShowManualEntry {
            get
            {
                if (ScanningLocation)
                {
                    return false;
                } else
                {
                    if(App.Location == null)
                    {
                        return true;
                    } else
                    {
                        return App.Location.ManualEntry;
                    }
                }   
            }
        }
        /// <summary>
        /// Unlike manual entry, browsing defaults to hidden when App.Location is null; otherwise it
        /// follows the location's ManualSearch flag.
        /// </summary>
        public bool ShowBrowsePerson
        {
            get
            {
                if (ScanningLocation)
                {
                    return false;
                } else
                {
                    if (App.Location == null)
                    {
                        return false;
                    } else
                    {
                        return App.Location.ManualSearch;
                    }
                }
            }
        }
        public Color ContinuousScanTextColor
        {
            get
            {
                if (ContinuousScanning)
                {
                    return Colors.Black;
                }
                else
                {
                    return Color.FromArgb("#808080");
                }
            }
        }

        public FontAttributes ContinuousScanFontAttributes
        {
            get
            {
                if (ContinuousScanning)
                {
                    return FontAttributes.Bold;
                }
                else
                {
                    return FontAttributes.None;
                }
            }
        }
        bool _continuousScanning = false;
        /// <summary>
        /// Assigns without an equality check, so every set raises changes even when the value is
        /// the same.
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
        
        string _scannedTextValue = string.Empty;
        public string ScannedTextValue
        {
            get
            {
                return _scannedTextValue;
            }
            set
            {
                _scannedTextValue = value;
                OnPropertyChanged("ScannedTextValue");
                OnPropertyChanged("NothingScanned");
                OnPropertyChanged("SomethingScanned");
                OnPropertyChanged("ScannerWrapperBounds");
            }
        }

        /// <summary>
        /// These four wrap ScanState fields by reference, so the scanned location stays available
        /// outside this view model.
        /// </summary>
        public string ScannedClientCode { get => ScanState.ScannedClientCode; set => SetValue(ref ScanState.ScannedClientCode, value); }
        public string ScannedDomain { get => ScanState.ScannedDomain; set => SetValue(ref ScanState.ScannedDomain, value); }
        public string ScannedFullDomain { get => ScanState.ScannedFullURL; set => SetValue(ref ScanState.ScannedFullURL, value); }
        public Guid ScannedLocationID { get => ScanState.ScannedLocationID; set => SetValue(ref ScanState.ScannedLocationID, value); }
        public string ScannedBadgeID { get => _scannedBadgeID; set => SetValue(ref _scannedBadgeID, value); }

        string _scannedBadgeID = string.Empty;

        public Color ScannerMidPageLineColor
        {
            get => _scannerMidPageLineColor;
            set => SetValue(ref _scannerMidPageLineColor, value);
        }

        Color _scannerMidPageLineColor = Colors.Black;

        private string _statusText = string.Empty;
        private string _toastText = string.Empty;
        private int _scanCount = 0;
        private int _saveCount = 0;
        private bool _torchIsOn = false;

        public System.Drawing.Rectangle ScannerWrapperBounds { get; } = new System.Drawing.Rectangle(1, 1, 250, 250);
        
        public bool SomethingScanned
        {
            get
            {
                return !NothingScanned;
            }
        }
        public bool NothingScanned {
            get { 
                return string.IsNullOrEmpty(ScannedTextValue);
            }
        }
        /// <summary>
        /// Tablets get a fixed 400-unit scanner; other devices get the screen width minus a 20-unit
        /// margin on each side.
        /// </summary>
        public double ScannerWidth {
            get => DeviceInfo.Idiom == DeviceIdiom.Tablet ? 400 : BaseDimensions.ScreenWidth-40;
        }

        public bool ShowLocationInfo
        {
            get => _showLocationInfo;
            set
            {
                SetValue(ref _showLocationInfo, value);
            }

        }
        bool _showLocationInfo = false;
        public string LocationInfoText
        {
            get => _locationInfoText;
            set
            {
                SetValue(ref _locationInfoText, value);
            }
        }
        string _locationInfoText = string.Empty;


        public ScannerPageViewModel()
        {
            _reportInService = App.Resolve<IReportInService>();
            _locationService = App.Resolve<ILocationService>();
            // Restores the location caption when the page opens in person mode with a location
            // already loaded.
            if( ScanningPerson && App.Location != null)
            {
                LocationInfoText = App.Location.LocationName;
                ShowLocationInfo = true;
            }
        }





        public void SetStatusText(string statusText)
        {
            StatusText = statusText;
        }

        /// <summary>
        /// If App.Location is missing while ScanState still has a location, the raw location ID is
        /// shown as a fallback caption.
        /// </summary>
        public void SetLocationInfo()
        {
            if (ScanState.HasLocation)
            {
                ShowLocationInfo = true;
                if (App.Location == null)
                {
                    LocationInfoText = $"{ScanState.ScannedLocationID}";
                }else
                {
                    LocationInfoText = App.Location.LocationName;
                }
            }
            else
            {
                ShowLocationInfo = false;
                LocationInfoText = string.Empty;
            }
        }
        /// <summary>
        /// Returns 1 for a current location URL, 2 for a legacy one, -1 for a non-location value
        /// scanned in location mode, and 0 for anything else scanned in person mode.
        /// </summary>
        public int GetScanType(string scannedValue)
        {
            int scanType = -1;  // -1 = invalid location code, 0 = not a location code, 1 = current QR code, 2 = legacy QR code
            bool foundLatestVersion = false;
            bool foundLegacyVersion = false;
            
            // Clears any earlier status first, so only the current value's problem stays on
            // screen.
            SetStatusText("");
            try
            {
                // Lowercasing makes the host check case-insensitive. A null value throws here, and
                // the catch treats it as neither version.
                string lowerValue = scannedValue.ToLower();
                //new QR code version
                foundLatestVersion = lowerValue.StartsWith("http") && lowerValue.Contains("scanhub.example");
                //old legacy code version
                foundLegacyVersion = lowerValue.StartsWith("http") && lowerValue.Contains("legacyscan.example");
            } catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ScannerPageViewModel", "GetScanType", ex);
                foundLatestVersion = false;
                foundLegacyVersion = false;
            }

            // The current version is tested first, so a value that matches both host fragments
            // counts as current.
            if (foundLatestVersion) {
                scanType = 1;
            } else if (foundLegacyVersion) {
                scanType = 2;
                SetStatusText(AppStrings.Scan_InvalidQRCodeVersion);
                //do not reset scan mode as 'swiped' items can be assumed to be in the person scanning mode already
            } else if (ScanningLocation ) {
                scanType = -1;   //We are currently scanning for a location but have scanned something that is not a location
                SetStatusText(AppStrings.Scan_InvalidLocationCode);
            } else {
                scanType = 0;    //No status for badge swipes that follow the first QR to a connected device
            }

            return scanType;
        }

        /// <summary>
        /// Expects a URL whose last path segment is Base64 text decoding to
        /// "clientCode:locationGuid". On success it switches to person mode and loads the location;
        /// on failure it clears the location, returns to location mode and shows the invalid-code
        /// status. The returned flag only reflects whether parsing succeeded, even when the GPS
        /// check below clears the location again.
        /// </summary>
        public async Task<bool> SetScannedLocationID(string scannedValue)
        {
            bool success = false;
            Guid locationID = Guid.Empty;
            string clientCode = string.Empty;
            try
            {
                string[] parts = scannedValue.Split('/');
                string id = parts[parts.Length - 1];
                ScannedDomain = parts[0] + "//" + parts[2];
                ScannedFullDomain = ScannedDomain;
                for(int i = 3; i < parts.Length-2; i++)
                {
                    ScannedFullDomain = ScannedFullDomain + "/" + parts[i];
                }
                // Invalid Base64, or decoded text with no colon, throws here or at values[1]. The
                // catch turns that into a failed scan.
                byte[] data = Convert.FromBase64String(id);
                string decodedString = System.Text.Encoding.UTF8.GetString(data);
                string[] values = decodedString.Split(':');
                clientCode = values[0];
                success = Guid.TryParse(values[1], out locationID);
            } catch (Exception ex)
            {
                ErrLog.Log("ScannerPageViewModel", "SetScannedLocationID", ex);
                success = false;
            }

            OnPropertyChanged("ScannedLocationID");
            if (success)
            {
                ScannedLocationID = locationID;
                ScannedClientCode = clientCode;  //reflects the client ID of the scanned location
                App.ClientCode = clientCode;
                SetPersonScanMode();
                SetStatusText("");
                string id = ScannedLocationID.ToString();
                //see if the location data is on the device
                LocationModel location = await _locationService.GetLocation(id);
                // When the location is not found on the device, a model holding only the ID is
                // used so scanning can still go on.
                if(location == null )
                {
                    App.Location = new LocationModel(id);
                } else
                {
                    App.Location = location;
                    App.Location.IsOfflineLocation = false;
                    // The GPS fence is only checked while connected. If the device is out of
                    // range, it sees an alert and is sent back to location mode.
                    if (App.Location.EnforceGPSFence && IsConnected)
                    {
                        bool isInRange = await _locationService.IsDeviceWithinRadius(App.Location.Latitude, App.Location.Longitude, App.Location.GPSFenceFeet);
                        if (!isInRange)
                        {
                            await App.DisplayAlert(AppStrings.Title_OutOfRange, AppStrings.Message_OutOfRange, AppStrings.Button_OK);
                            ClearScannedLocation();
                        }
                    }
                }
            } else
            {
                ScannedLocationID = Guid.Empty;
                ScannedDomain = string.Empty;
                ScannedFullDomain = string.Empty;
                App.ClientCode = string.Empty;
                App.Location = null;
                SetLocationScanMode();
                SetStatusText(AppStrings.Scan_InvalidLocationCode);
            }
            // Manual entry and browse visibility depend on both the mode and App.Location, and
            // both may have changed above.
            OnPropertyChanged("ShowManualEntry");
            OnPropertyChanged("ShowBrowsePerson");
            return success;
        }

        /// <summary>
        /// Sets up a fixed location and client code directly, with no parsing, lookup or GPS check,
        /// and turns on both manual entry and manual search.
        /// </summary>
        public void SetTestLocation()
        {
           string scannedLocationID = "e2dd9a68-e679-f011-8a87-005056b53d04";
            Guid locationID = Guid.Parse(scannedLocationID);
            string clientCode = "IAPTEST1";

            ScannedLocationID = locationID;
            ScannedClientCode = clientCode;  //reflects the client ID of the scanned location
            App.ClientCode = clientCode;
            SetPersonScanMode();
            SetStatusText("");
            LocationModel location = new LocationModel(scannedLocationID);
            location.LocationName = "ReportIn Dev Location";
            location.ManualEntry = true;
            location.ManualSearch = true;
            {
                App.Location = location;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. Every failure, including a null
        /// App.Location, is caught and logged here. Unlike SetScannedLocationID, the GPS fence is
        /// checked without testing the connection.
        /// </summary>
        public async void LoadMissingLocationInfo()
        {
            try
            {
                string id = App.Location.LocationID.ToString();
                //see if the location data is on the device
                LocationModel location = await _locationService.GetLocation(id);
                if (location != null)
                {
                    App.Location = location;
                    App.Location.IsOfflineLocation = false;
                    LocationInfoText = App.Location.LocationName;
                    ShowLocationInfo = true;
                    if (App.Location.EnforceGPSFence)
                    {
                        bool isInRange = await _locationService.IsDeviceWithinRadius(App.Location.Latitude, App.Location.Longitude, App.Location.GPSFenceFeet);
                        if (!isInRange)
                        {
                            await App.DisplayAlert(AppStrings.Title_OutOfRange, AppStrings.Message_OutOfRange, AppStrings.Button_OK);
                            ClearScannedLocation();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ScannerPageViewModel", "LoadMissingLocationInfo", ex);
            }
        }
        /// <summary>
        /// Undoes a scanned location: it clears the shared IDs, the client code and App.Location,
        /// then returns to location mode.
        /// </summary>
        public void ClearScannedLocation()
        {
            ScannedLocationID = Guid.Empty;
            ScannedDomain = string.Empty;
            ScannedFullDomain = string.Empty;
            App.ClientCode = string.Empty;
            App.Location = null;
            SetLocationScanMode();
            SetStatusText("");
            OnPropertyChanged("ScannedLocationID");
        }


        /// <summary>
        /// Runs synchronously and returns the SaveStatus as an int with a message. On a positive
        /// row ID it asks for an upload and raises ScanCount. SaveCount is not changed here.
        /// </summary>
        public Tuple<int, string> SaveScannedBadge(string scannedBadgeID)
        {
            SaveStatus saveStatus = SaveStatus.Invalid;
            bool success = false;
            string msg = AppStrings.Message_NothingDone;
            try
            {
                ReportInItem item = new ReportInItem();
                item.LocationID = ScannedLocationID; 
                item.ClientCode = ScannedClientCode;
                item.BadgeID = scannedBadgeID;
                item.ScanTime = DateTime.UtcNow;
                // Badge records carry only the location, client code, badge ID and UTC time, with
                // no name fields.
                int newID = LocalTables.ReportInItems.Save(item);
                success = newID > 0;
                if (success)
                {
                    saveStatus = SaveStatus.SavedToCache;
                    msg = $"ItemID = {newID}";
                    // Sent only after a successful local save, so the upload side always finds a
                    // stored row.
                    _messenger.Send(new UploadNextItemCommand(), this);
                    ScanCount++;
                    SetStatusText("");
                }
                else
                {
                    saveStatus = SaveStatus.FailedToSave;
                    msg = $"ItemID = {newID}";
                    SetStatusText(AppStrings.Error_ScanSaveFail);
                }

            }catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ScannerPageViewModel", "SaveScannedBadge", ex);
                SetStatusText(AppStrings.Error_ScanSaveFail);
                saveStatus = SaveStatus.GeneralException;
                success = false;
                msg = ex.Message;
            }

            return new Tuple<int, string>((int)saveStatus, msg);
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


        /// <summary>
        /// Flips between the two modes, and the CurrentScanMode setter refreshes every dependent
        /// property.
        /// </summary>
        public void ToggleCurrentScanMode()
        {
            CurrentScanMode = (CurrentScanMode == ScanMode.Location) ? ScanMode.Person : ScanMode.Location;
        }

    }
}
