/*
 * Runs a camera barcode scanner on a page and sends each accepted scan to the view model as either
 * a badge or a location code. InitializeScanner releases any existing scanner, builds a new
 * BadgeScanner on the main thread behind the page's other controls, and starts a delayed poll that
 * rebuilds the scanner if nothing has been detected. OnScanResult filters detections with an
 * enabled flag and a 1.5 second interval, then ProcessScannedValue releases the scanner, shows the
 * outcome and calls InitializeScanner again. The torch state survives each rebuild because it is
 * stored in the view model.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using ZXing.Net.Maui;

using DORLALIA.Helpers.AppStates;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Entry;
using DORLALIA.Views.Base;
using DORLALIA.Views.Common;

using static DORLALIA.Helpers.Constants.AppColors;

namespace DORLALIA.Views.Entry
{
    public partial class ScannerPage : BaseContentPage
    {
        /// <summary>
        /// Token of the current reinit poll, taken from _reinitTokenSource each time ReinitIfNeeded
        /// starts.
        /// </summary>
        CancellationToken _reinitToken;

        /// <summary>
        /// Set by every detection event, including ones the gate in OnScanResult rejects; while
        /// true, a pending poll does not rebuild the scanner. InitializeScanner clears it.
        /// </summary>
        bool _somethingScanned { get; set; } = false;
        /// <summary>
        /// Makes a poll wait 1000 ms instead of 15000 ms; cleared only when a poll actually
        /// rebuilds the scanner.
        /// </summary>
        bool _firstInit { get; set; } = true;

        /// <summary>
        /// Page-level gate read by OnScanResult: true only after a new scanner has been added,
        /// false after release or an accepted scan.
        /// </summary>
        bool _scannerEnabled { get; set; } = false;
        BadgeScanner _scanner { get; set; } = null;
        /// <summary>
        /// Time of the last accepted scan; starts at construction, so detections in the first 1.5
        /// seconds after the page is created are ignored.
        /// </summary>
        DateTime _lastScan = DateTime.Now;
        ScannerPageViewModel _viewModel;

        /// <summary>
        /// Replaced on every poll and cancelled by ReleaseScanner, so only the newest poll can
        /// rebuild the scanner.
        /// </summary>
        private CancellationTokenSource _reinitTokenSource = null;

        public ScannerPage()
        {
            _viewModel = new ScannerPageViewModel();

            InitializeComponent();

            BindingContext = _viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            InitializeScanner();
            // The scanner is set up before the wait overlay registered under "ScannerPage" is
            // hidden.
            await WaitNotificationManager.HidePleaseWait("ScannerPage");
        }

        protected override void OnDisappearing()
        {
            // Releasing here stops the camera and cancels any pending poll, so the scanner is not
            // rebuilt on a hidden page.
            ReleaseScanner();
            base.OnDisappearing();
        }

        public void InitializeScanner()
        {
            // The torch state is read from the view model, because release turns the torch off
            // and clears the reference.
            bool wasOn = _viewModel.TorchIsOn;

            // Release is scheduled on the main thread ahead of the creation block below, so the
            // old control is removed before the new one is added.
            ReleaseScanner();
            _somethingScanned = false;

            // Work inside this block touches the visual tree, so it runs on the main thread.
            MainThread.BeginInvokeOnMainThread(() => {
                
                _scanner = new BadgeScanner
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    MinimumWidthRequest = 300,
                    TorchIsOn = wasOn
                };
                _scanner.BadgeScanned += OnScanResult;
                
                // The scanner covers rows 0 to 4 and columns 0 to 2. Inserting it at index 0
                // places it first among the children, so the controls after it are drawn over the
                // camera view.
                Grid.SetRow(_scanner, 0);
                Grid.SetColumn(_scanner, 0);
                Grid.SetRowSpan(_scanner, 5);
                Grid.SetColumnSpan(_scanner, 3);
                ScannerContainer.Children.Insert(0,_scanner);

                // The mid-page line is red while the scanner is live, green after an accepted scan
                // and black after release.
                _viewModel.ScannerMidPageLineColor = ScannerMidPageLineRed;
                _scanner.ScannerEnabled = true;
                _scannerEnabled = true;
            });
            
            // This call is outside the main-thread block, so the poll can start before the new
            // scanner exists.
            ReinitIfNeeded();
        }

        /// <summary>
        /// Cancels any earlier poll, then waits and rebuilds the scanner if nothing was detected. A
        /// rebuild calls InitializeScanner, which starts the next poll, so an idle page gets a new
        /// scanner every 15 seconds after the first rebuild. Every exception is caught and ignored.
        /// </summary>
        async void ReinitIfNeeded()
        {
            try
            {
                // If we are going to poll for a reinit, cancel any previous polling
                if (_reinitTokenSource != null)
                {
                    _reinitTokenSource.Cancel();
                }

                _reinitTokenSource = new CancellationTokenSource();
                _reinitToken = _reinitTokenSource.Token;
                _reinitToken.ThrowIfCancellationRequested();

                // The first poll fires after 1 s, for example, and sets _firstInit to false, so
                // every poll after that waits 15 s.
                await Task.Delay(_firstInit ? 1000 : 15000, _reinitToken);

                if (!_reinitToken.IsCancellationRequested)
                {
                    if (!_somethingScanned)
                    {
                        _firstInit = false;
                        InitializeScanner();
                    }
                }
            }
            catch (OperationCanceledException) {}
            catch (Exception) {}
        }

        /// <summary>
        /// Clearing the gate and cancelling the poll happen at once. The control teardown is queued
        /// on the main thread and acts on whatever _scanner holds when it runs. Errors during
        /// teardown are ignored, and the reference is cleared either way.
        /// </summary>
        public void ReleaseScanner()
        {
            _scannerEnabled = false;
            _reinitTokenSource?.Cancel();

            if (_scanner != null)
            {
                MainThread.BeginInvokeOnMainThread(() => { 
                
                    try 
                    { 
                        _viewModel.ScannerMidPageLineColor = Colors.Black;
                        // Turning the torch off here is why InitializeScanner reads the torch
                        // state from the view model instead of from the control.
                        _scanner.TorchIsOn = false;
                        _scanner.ScannerIsDetecting = false;
                        _scanner.IsVisible = false;
                        _scanner.BadgeScanned -= OnScanResult;
                        ScannerContainer.Children.Remove(_scanner);
                    }
                    catch (Exception) { }
                    
                    _scanner = null;
                });
            }
        }

        void OnScanResult(object sender, BarcodeDetectionEventArgs e)
        {
            string scanValue = "";
            _somethingScanned = true;
            
            // With a scan accepted at 10:00:00.000, a detection at 10:00:01.200 is dropped because
            // 10:00:01.500 is not earlier than it.
            if (_scannerEnabled && _lastScan.AddMilliseconds(1500) < DateTime.Now)
            {
                if (e.Results.Length >= 1)
                {
                    // Only the first result of a detection is used.
                    scanValue = e.Results[0].Value;
                }
                
                if (!string.IsNullOrEmpty(scanValue))
                {
                    // The gate closes before processing, so detections that arrive while the scan
                    // is being handled are dropped.
                    _scannerEnabled = false;
                    _lastScan = DateTime.Now;

                    _viewModel.ScannerMidPageLineColor = ScannerMidPageLineGreen;

                    if (_scanner != null) _scanner.ScannerEnabled = false;
                    ProcessScannedValue(scanValue);
                }
            }
        }

        protected void ProcessScannedValue(string scannedValue)
        {
            MainThread.BeginInvokeOnMainThread(async () => {

                ReleaseScanner();
                // Alerts stay suppressed while the scan is handled and are turned back on after
                // the switch.
                ErrLog.SuppressAlerts = true;

                // The case labels treat 0 as a badge and 1 as a location. Any other value skips
                // both cases, and the scanner is simply restarted.
                int scanType = _viewModel.GetScanType(scannedValue);

                

                switch (scanType)
                {
                    case 0: // Badge

                        // A badge is saved only in person-scanning mode. Otherwise the user is
                        // told a location must be scanned first.
                        if (_viewModel.ScanningPerson)
                        {
                            if (_viewModel.IsConnected) 
                            {
                                // When connected but the current location is an offline one, the
                                // view model loads the missing location details before the badge
                                // is saved.
                                if (App.Location.IsOfflineLocation)
                                {
                                    _viewModel.LoadMissingLocationInfo();
                                }
                            }
                            
                            var saveResult = _viewModel.SaveScannedBadge(scannedValue);
                                SaveStatus saveStatus = (SaveStatus)saveResult.Item1;
                                string saveMessage = saveResult.Item2;

                            // Success statuses show a toast, while failure statuses wait for the
                            // user to close a popup or alert before the scanner restarts.
                            switch (saveStatus)
                            {
                                case SaveStatus.Uploaded:
                                    ShowToast(AppStrings.Message_EntryUploaded);
                                    break;

                                case SaveStatus.SavedToCache:
                                    ShowToast(AppStrings.Message_EntrySaved);
                                    break;
                                    
                                case SaveStatus.UploadFailedSavedToCache:
                                    await DisplayMessagePopup(AppStrings.AppName, AppStrings.Error_UploadButSaved, AppStrings.Button_OK);
                                    break;

                                case SaveStatus.LocalSaveException:
                                    await App.DisplayAlert("LocalSaveException", saveMessage, "OK");
                                    break;

                                case SaveStatus.GeneralException:
                                    await App.DisplayAlert("GeneralException", saveMessage, "OK");
                                    break;

                                case SaveStatus.Failed:
                                    await App.DisplayAlert(AppStrings.Error, AppStrings.Error_FailToSave, AppStrings.Button_OK);
                                    break;

                                case SaveStatus.Invalid:
                                    await DisplayMessagePopup(AppStrings.Error, AppStrings.Error_BarcodeInvalid, AppStrings.Button_OK);
                                    break;
                                    
                                default:
                                    await DisplayMessagePopup(AppStrings.Error, AppStrings.Error_SavingScan, AppStrings.Button_OK);
                                    break;
                            }
                        } 
                        else
                        {
                            await DisplayMessagePopup(AppStrings.Error, AppStrings.Error_NoLocationScan, AppStrings.Button_OK);  // need a location first
                        }

                        break;

                    case 1: // Location

                        // In location-scanning mode the code is applied directly. Otherwise the
                        // user must confirm the change first.
                        if (_viewModel.ScanningLocation)
                        {   // doing a location scan, so includes situation where no current location
                            bool success = await _viewModel.SetScannedLocationID(scannedValue);
                            if (!success)
                            {
                                await DisplayMessagePopup(AppStrings.Error, AppStrings.Scan_InvalidLocationCode, AppStrings.Button_OK);
                            }
                        }
                        else
                        {
                            bool okToContinue = await DisplayMessagePopup(AppStrings.Title_PleaseConfirm, AppStrings.Scan_ConfirmLocationChange, AppStrings.Button_Yes, AppStrings.Button_No);
                            if (okToContinue)
                            {   // only reset location if they scan a new code 
                                bool success = await _viewModel.SetScannedLocationID(scannedValue);
                                if (!success)
                                {
                                    await DisplayMessagePopup(AppStrings.Error, AppStrings.Scan_InvalidLocationCode, AppStrings.Button_OK);
                                }
                            }
                        }
                        // Location info is refreshed on every path, including a declined or failed
                        // change.
                        _viewModel.SetLocationInfo();
                        break;                    
                }

                ErrLog.SuppressAlerts = false;
                // This rebuilds the scanner, clears _somethingScanned and starts a new poll using
                // the current _firstInit delay.
                InitializeScanner();

            });
        }

        void ToggleTorch_Tapped(object sender, EventArgs e)
        {
            if (_scanner != null)
            {
                // The new state is copied into the view model, so InitializeScanner can restore it
                // after the next rebuild.
                _scanner.TorchIsOn = !_scanner.TorchIsOn;
                _viewModel.TorchIsOn = _scanner.TorchIsOn;
            }
        }
        async void FinishedScanning_Clicked(object sender, EventArgs e)
        {
            // Pops this page without animation.
            await Navigation.PopAsync(false);
        }
        async void ManualEntry_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("ManualEntry");
        }
        async void BrowsePersonnel_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("PersonSearch");
        }
        private async void OnResetLocation(object sender, EventArgs e)
        {
            // On confirmation, the scan state, App.Location and scan count are cleared and the
            // page switches to location-scan mode. Location info is refreshed whether or not the
            // user confirms.
            bool okToReset = await DisplayMessagePopup(AppStrings.Title_PleaseConfirm, AppStrings.Message_ChangeLocation, AppStrings.Button_Yes, AppStrings.Button_No);
            if (okToReset)
            {
                ScanState.Reset();
                App.Location = null;
                _viewModel.ScanCount = 0;
                _viewModel.SetLocationScanMode();
            }
            _viewModel.SetLocationInfo();

        }
        private void OnSetLocation(object sender, EventArgs e)
        {
            // Handled by the view model's SetTestLocation.
            _viewModel.SetTestLocation();
        }	
    }
}
