/*
 * Backs the upload page, which shows how many report-in records wait in the local table, along
 * with the scanning and location-access state. The constructor sends an UploadNextItemCommand
 * through the base messenger, and subscribes to its own PropertyChanged so that a CanScan change
 * reruns SetStatusText. It then starts a background location-access check and sets the initial
 * status. Computed text, opacity and visibility properties have no backing fields, so the setters
 * of UploadCount and StatusText, and the connectivity handler, raise their names. GetItemsToUpload
 * reads the pending count from ReportInItems and resets the table when it is empty.
 */
using static DORLALIA.DeviceDB.LocalTables;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Models.Upload;
using DORLALIA.Services.ReportIn;
using DORLALIA.Services.Login;
using System.Collections.ObjectModel;
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Services.Geolocator;
using DORLALIA.Helpers.DeviceInteraction;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Base;



namespace DORLALIA.ViewModels.Upload
{
    public class UploadPageViewModel : BaseViewModel
    {
        private IReportInService _reportInService;
        private IGeolocatorService _geolocatorService;

        public string LoginButtonText => AppStrings.Button_LoginToUpload;

        /// <summary>
        /// Message_Upload is formatted with the count and a plural suffix. The suffix is empty for
        /// exactly 1 and "s" otherwise, so both 0 and 3 get "s".
        /// </summary>
        public string UploadCountText => string.Format(AppStrings.Message_Upload, UploadCount, UploadCount == 1 ? "" : "s");
        public bool HaveUploads => UploadCount > 0;
        public bool NoUploads => UploadCount == 0;

        public double LoginButtonOpacity => LoginButtonIsVisible ? 1 : 0;
        /// <summary>
        /// Visible only when online, not logged in and with at least one item waiting.
        /// LoginButtonOpacity mirrors it as 1 or 0.
        /// </summary>
        public bool LoginButtonIsVisible => IsConnected && !Settings.IsLoggedIn && HaveUploads;


        public double StatusOpacity => string.IsNullOrEmpty(StatusText) ? 0 : 1;
        private string _statusText = string.Empty;
        public string StatusText { get => _statusText; set { SetValue(ref _statusText, value); OnPropertyChanged("StatusOpacity"); } }

        private string _startButtonText = string.Empty;
        public string StartButtonText { get => _startButtonText; set { SetValue(ref _startButtonText, value); } }

        private int _numberDeleted = 0;
        public int NumberDeleted { get => _numberDeleted; set => SetValue(ref _numberDeleted, value); }

        private int _numberUploaded = 0;
        public int NumberUploaded { get => _numberUploaded; set => SetValue(ref _numberUploaded, value); }

        private int _uploadCount = 0;
        public int UploadCount { get => _uploadCount; set { SetValue(ref _uploadCount, value); OnPropertyChanged("NoUploads"); OnPropertyChanged("HaveUploads"); OnPropertyChanged("UploadCountText"); OnPropertyChanged("LoginButtonOpacity"); OnPropertyChanged("LoginButtonIsVisible"); } }


        /// <summary>
        /// In this class it is raised only from the connectivity handler.
        /// </summary>
        public string UploadButtonText => Settings.IsLoggedIn && IsConnected ? AppStrings.Button_StartUpload : AppStrings.Button_LoginToUpload;

        private UploadSummaryModel _selectedSummary = new UploadSummaryModel();
        public UploadSummaryModel SelectedSummary { get => _selectedSummary; set => SetValue(ref _selectedSummary, value); }

        private ObservableCollection<UploadSummaryModel> _uploadSummaryList = new ObservableCollection<UploadSummaryModel>();
        public ObservableCollection<UploadSummaryModel> UploadSummaryList { get => _uploadSummaryList; set => SetValue(ref _uploadSummaryList, value); }






        private bool _canGetLocation = false;
        public bool CanGetLocation { get => _canGetLocation; set { SetValue(ref _canGetLocation, value); } }

        private bool _needsLocationAccess = true;
        /// <summary>
        /// NeedsLocationAccess starts true, and CanGetLocation false, until the location check
        /// finishes.
        /// </summary>
        public bool NeedsLocationAccess { get => _needsLocationAccess; set => SetValue(ref _needsLocationAccess, value); }

        private bool _showLocationInfo = false;
        public bool ShowLocationInfo { get => _showLocationInfo; set { SetValue(ref _showLocationInfo, value); } }

        private string _locationInfoText = string.Empty;
        public string LocationInfoText { get => _locationInfoText; set { SetValue(ref _locationInfoText, value); } }

        private bool _showManualEntryButton = false;
        public bool ShowManualEntryButton { get => _showManualEntryButton; set { SetValue(ref _showManualEntryButton, value); } }

        private bool _showBrowsePerson = false;
        public bool ShowBrowsePerson { get => _showBrowsePerson; set { SetValue(ref _showBrowsePerson, value); } }    




        public UploadPageViewModel()
        {
            _reportInService = App.Resolve<IReportInService>();
            _geolocatorService = App.Resolve<IGeolocatorService>();

            // Sent at construction whatever the login state, unlike CheckCurrentLogin, which sends
            // it only when logged in.
            _messenger.Send(new UploadNextItemCommand(), this);

            PropertyChanged += UploadPageViewModel_PropertyChanged;

            // Not awaited, so the constructor returns before permission is known, and
            // SetStatusText runs with the initial location flags.
            Task.Run(async () =>
            {
                await TestForLocationAccess();
            });

            SetStatusText();
        }




        /// <summary>
        /// Works in two passes over the same flags. The first picks the start button text and, in
        /// Person mode, the manual-entry and browse buttons. The second overwrites those two
        /// buttons from App.Location when a location is held, or hides them when none is. With a
        /// location but a null App.Location, manual entry shows, browse hides and the info text
        /// becomes the no-connection message.
        /// </summary>
        public void SetStatusText()
        {
            if(CanScan)
            {
                if(ScanState.ScanningLocation)
                {
                    StartButtonText = AppStrings.Button_ScanNewLocation;
                    ShowManualEntryButton = false;
                    ShowBrowsePerson = false;
                }
                else if (ScanState.ScanningPerson)
                {
                    StartButtonText = AppStrings.Button_ScanPerson;
                    if (App.Location == null)
                    {
                        ShowManualEntryButton = true;
                        ShowBrowsePerson = false;
                    }
                    else
                    {
                        ShowManualEntryButton = App.Location.ManualEntry;
                        ShowBrowsePerson = App.Location.ManualSearch;
                    }
                }
            }
            else
            {
                StartButtonText = AppStrings.Button_EnableCamera;
            }

            if(ScanState.HasLocation)
            {
                ShowLocationInfo = true;
                LocationInfoText = $"{ScanState.ScannedLocationID}";
                if (App.Location == null)
                {
                    ShowManualEntryButton = true;
                    ShowBrowsePerson = false;
                    LocationInfoText = AppStrings.Message_NoConnection;
                }
                else
                {
                    ShowManualEntryButton = App.Location.ManualEntry;
                    ShowBrowsePerson = App.Location.ManualSearch;
                    LocationInfoText = App.Location.LocationName;
                }
            }
            else
            {
                ShowLocationInfo = false;
                ShowBrowsePerson = false;
                LocationInfoText = string.Empty;
                ShowManualEntryButton = false;
            }

        }


        /// <summary>
        /// Only the Internet access level counts as online. Offline, an alert is shown and access
        /// is treated as enabled without asking for permission. Online, only Granted enables
        /// access, and any other status disables it.
        /// </summary>
        public async Task TestForLocationAccess()
        {
            //first test for online access
            bool isOnline = Microsoft.Maui.Networking.Connectivity.NetworkAccess == Microsoft.Maui.Networking.NetworkAccess.Internet;
            if(isOnline)
            {
                //now check permissions
                var state = await _geolocatorService.GetLocationPermissionStatus();
                switch (state)
                {
                    case Microsoft.Maui.ApplicationModel.PermissionStatus.Granted:
                        await SetLocationAccessState(true);
                        break;
                    default:
                        await SetLocationAccessState(false);
                        break;
                }
            }
            else
            {
                await App.DisplayAlert("Offline", "The device is offline.", "OK");
                await SetLocationAccessState(true);
            }
        }

        /// <summary>
        /// Enabling posts the flag changes to the main thread and returns before they are applied.
        /// Disabling sets the flags directly on the calling thread.
        /// </summary>
        public async Task SetLocationAccessState(bool isEnabled)
        {
            if (isEnabled)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    CanGetLocation = true;
                    NeedsLocationAccess = false;
                });
            }
            else
            {
                NeedsLocationAccess = true;
                CanGetLocation = false;
            }
        }





        /// <summary>
        /// Only a CanScan change triggers a refresh. The property changes SetStatusText makes
        /// itself are ignored here, so the handler does not loop.
        /// </summary>
        private void UploadPageViewModel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "CanScan")
            {
                SetStatusText();
            }
        }


        /// <summary>
        /// When online, a stored login is re-checked against the server and IsLoggedIn is
        /// overwritten with the result. Offline, the stored flag is kept. The next-upload command
        /// is sent only when logged in.
        /// </summary>
        private async void CheckCurrentLogin()
        {
            if (Settings.IsLoggedIn && IsConnected)
            {
                bool isValid = await new LoginService().IsSessionTokenValid();
                Settings.IsLoggedIn = isValid;
            }

            if (Settings.IsLoggedIn)
            {
                _messenger.Send(new UploadNextItemCommand(), this);
            }

            OnPropertyChanged("LoginButtonIsVisible");
            OnPropertyChanged("LoginButtonOpacity");
        }


        /// <summary>
        /// Builds three fixed summaries dated today, 2 days back and 21 days back, and lists them
        /// newest first. It sets UploadCount to the number of summaries (3), not the item total of
        /// 43.
        /// </summary>
        public int TestGetItemsToUpload()
        {
            var items = new List<UploadSummaryModel>();

            items.Add(new UploadSummaryModel()
            {
                NumItems = 1,
                ScanDate = DateTime.Now.AddDays(-2)
            });

            items.Add(new UploadSummaryModel()
            {
                NumItems = 8,
                ScanDate = DateTime.Now.AddDays(-21)
            });

            items.Add(new UploadSummaryModel()
            {
                NumItems = 34,
                ScanDate = DateTime.Now
            });
            UploadSummaryList = new ObservableCollection<UploadSummaryModel>(items.OrderByDescending(x => x.ScanDate));
            UploadCount = UploadSummaryList.Count;
            return UploadCount;
        }




        /// <summary>
        /// The count is the number of stored ReportInItem rows, and exceptions from the read reach
        /// the caller. With zero rows the table is reset.
        /// </summary>
        public int GetItemsToUpload()
        {
            var items = new List<UploadSummaryModel>();


            IEnumerable<ReportInItem> dorlaliaItems = new List<ReportInItem>();

            try
            {
                dorlaliaItems = ReportInItems.GetItemList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            UploadCount = dorlaliaItems.Count();

            if(UploadCount == 0)
            {
                ReportInItems.ResetTable();
            }
            return UploadCount;
        }


        /// <summary>
        /// The base handler runs first, then the properties that read IsConnected are raised so the
        /// buttons follow network changes.
        /// </summary>
        protected override void Connectivity_ConnectivityChanged(object s, Microsoft.Maui.Networking.ConnectivityChangedEventArgs e)
        {
            base.Connectivity_ConnectivityChanged(s, e);
            OnPropertyChanged("UploadButtonText");
            OnPropertyChanged("LoginButtonIsVisible");
            OnPropertyChanged("LoginButtonOpacity");
        }



    }
}
