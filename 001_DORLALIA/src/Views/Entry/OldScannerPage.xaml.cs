/*
 * Hosts a ZXing camera view inside a page, building a fresh one each time the page appears and
 * tearing it down when the page disappears. InitializeScanner releases any existing view, then on
 * the main thread creates a new one, inserts it under the page's overlays and starts scanning. On
 * Android, ReinitIfNeeded also rebuilds the view after a delay if nothing was scanned.
 * OnScanResult throttles results, stops scanning and passes the text to ProcessScannedValue, which
 * releases the scanner, hands the value to the view model as a location or badge, shows popups on
 * failure, then reinitializes.
 */
using ImageCircle.Forms.Plugin.Abstractions;

using DORLALIA.Helpers.AppResources;
using DORLALIA.Helpers.Enums;
using DORLALIA.ViewModels.Entry;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZXing.Net.Mobile.Forms;

namespace DORLALIA.Views.Entry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldScannerPage : Base.BaseContentPage
    {
        /// <summary>
        /// Token of the current delayed-rebuild timer; it is replaced on each ReinitIfNeeded call.
        /// </summary>
        private CancellationToken _reinitToken;
        private ScannerPageViewModel _viewModel;

        public OldScannerPage()
        {
            _viewModel = new ScannerPageViewModel();
            InitializeComponent();

            this.BindingContext = this._viewModel;

            // OnSizeAllocated also writes this label, but the wrapper's size can change on its
            // own, so this handler keeps the label current.
            this.ScannerWrapper.SizeChanged += ScannerWrapper_SizeChanged;
        }

        private void ScannerWrapper_SizeChanged(object sender, EventArgs e)
        {
            this.WrapperLabel.Text = $"{this.ScannerWrapper.Width} x {this.ScannerWrapper.Height}";
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.ResolutionLabel.Text = $"{this.Width} x {this.Height}";
            this.WrapperLabel.Text = $"{this.ScannerWrapper.Width} x {this.ScannerWrapper.Height}";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A new scanner view is built on every appearance and released on every disappearance.
            InitializeScanner();
        }

        protected override void OnDisappearing()
        {
            ReleaseScanner();
            base.OnDisappearing();
        }
        /// <summary>
        /// Set by any scan result, even one the throttle rejects, which stops the Android rebuild
        /// from firing.
        /// </summary>
        private bool _somethingScanned { get; set; } = false;
        /// <summary>
        /// Picks the first rebuild delay of 1000 ms; it is cleared once that first rebuild runs, so
        /// later waits are 15000 ms.
        /// </summary>
        private bool _firstInit { get; set; } = true;
        /// <summary>
        /// Gates OnScanResult, so results arriving while a value is being processed or after
        /// release are ignored.
        /// </summary>
        private bool _scannerEnabled { get; set; } = false;
        private ZXingScannerView _scanner {get;set;} = null;
        /// <summary>
        /// Starts at construction time, so any result within 1.5 s of creating the page fails the
        /// throttle check.
        /// </summary>
        private DateTime _lastScan = DateTime.Now;
        private System.Threading.CancellationTokenSource _reinitTokenSource = null;

        public void InitializeScanner()
        {
            // The torch state is read before release so the replacement view keeps the torch on or
            // off.
            bool wasOn = false;
            if (this._scanner != null)
                wasOn = this._scanner.IsTorchOn;
            // ReleaseScanner dispatches its main-thread teardown before the build below is
            // dispatched, so the old view is removed and _scanner nulled before the new view is
            // assigned.
            ReleaseScanner();

            this._somethingScanned = false;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                this._scanner = new ZXingScannerView()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    IsTorchOn = wasOn
                };
                // Both delays are in milliseconds: 5 ms between analysed frames and between
                // continuous results.
                this._scanner.Options.DelayBetweenAnalyzingFrames = 5;
                this._scanner.Options.DelayBetweenContinuousScans = 5;
                this._scanner.OnScanResult += OnScanResult;
                Grid.SetRow(this._scanner, 0);
                Grid.SetColumn(this._scanner, 0);
                // Spans rows 0–4 and columns 0–2 so the camera fills the container grid.
                Grid.SetRowSpan(this._scanner, 5);
                Grid.SetColumnSpan(this._scanner, 3);
                // Index 0 puts the camera first among the children, so the overlays added after it
                // draw on top.
                this.ScannerContainer.Children.Insert(0, this._scanner);

                // The mid-page line is red while scanning, turns green on an accepted scan and
                // black on release.
                this._viewModel.ScannerMidPageLineColor = Helpers.Styles.AppColors.ScannerMidPageLineRed;
                this._scanner.IsScanning = true;
                this._scannerEnabled = true;
            });

            // The delayed rebuild runs only on Android.
            if (Device.RuntimePlatform == "Android")
            {
                ReinitIfNeeded();
            }
        }

        private async void ReinitIfNeeded()
        {
            try
            {
                // Cancelling the previous timer leaves only the newest rebuild pending.
                if(_reinitTokenSource != null)
                {
                    _reinitTokenSource.Cancel();
                }

                _reinitTokenSource = new CancellationTokenSource();

                this._reinitToken = _reinitTokenSource.Token;

                this._reinitToken.ThrowIfCancellationRequested();
                // For example, if nothing is scanned within 1 s of the first appearance, the view
                // is rebuilt. After that it is rebuilt every 15 s until something is scanned or
                // the page is released.
                await Task.Delay(_firstInit ? 1000 : 15000, _reinitToken);

                // The check is repeated after the wait because ReleaseScanner may cancel the
                // source once the delay has finished.
                if (!_reinitToken.IsCancellationRequested)
                {
                    if (!this._somethingScanned)
                    {
                        this._firstInit = false;
                        this.InitializeScanner();
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }
        }

        public void ReleaseScanner()
        {
            this._scannerEnabled = false;
            // Cancels any pending rebuild so a released scanner is not brought back by the timer.
            this._reinitTokenSource?.Cancel();
            if (this._scanner != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Teardown errors are swallowed so that _scanner is still set to null below.
                    try
                    {
                        this._viewModel.ScannerMidPageLineColor = Color.Black;
                        this._scanner.IsTorchOn = false;
                        this._scanner.IsAnalyzing = false;
                        this._scanner.IsScanning = false;
                        this._scanner.IsVisible = false;
                        this._scanner.OnScanResult -= OnScanResult;
                        this.ScannerContainer.Children.Remove(this._scanner);
                    }
                    catch (Exception)
                    {
                    }
                    this._scanner = null;
                });
            }
        }

        private void OnScanResult(ZXing.Result result)
        {
            // Set before the gate so the Android rebuild is suppressed by any detection.
            this._somethingScanned = true;
            // Accepts a result only if scanning is enabled and more than 1500 ms have passed since
            // the last accepted scan.
            if (this._scannerEnabled && this._lastScan.AddMilliseconds(1500) < DateTime.Now)
            {
                if (!string.IsNullOrEmpty(result.Text))
                {
                    // Disabled at once, because processing is dispatched to the main thread and
                    // more frames may arrive before it runs.
                    this._scannerEnabled = false;
                    this._lastScan = DateTime.Now;
                    this._viewModel.ScannerMidPageLineColor = Helpers.Styles.AppColors.ScannerMidPageLineGreen;

                    this._scannerEnabled = false;
                    if (this._scanner != null)
                        this._scanner.IsScanning = false;

                    this.ProcessScannedValue(result.Text);
                }
            }
        }

        protected void ProcessScannedValue(string scannedValue)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                this.PlaySoundAndVibrate();

                this.ReleaseScanner();

                // Type 1 goes to location handling and type 0 to badge handling; any other value
                // only restarts the scanner.
                int scanType = this._viewModel.GetScanType(scannedValue);

                if (scanType == 1)
                {
                    // While the view model is scanning a location, the value is applied directly;
                    // otherwise the user must confirm the location change first.
                    if (this._viewModel.ScanningLocation)
                    {
                        bool success = this._viewModel.SetScannedLocationID(scannedValue);
                        if (!success)
                            await DisplayMessagePopup(R.Error, R.Scan_InvalidLocationCode, R.Button_OK);
                    }
                    else
                    {
                        bool okToContinue = await DisplayMessagePopup(R.Title_PleaseConfirm, R.Scan_ConfirmLocationChange, R.Button_Yes, R.Button_No);
                        if (okToContinue)
                        {
                            bool success = this._viewModel.SetScannedLocationID(scannedValue);
                            if (!success)
                                await DisplayMessagePopup(R.Error, R.Scan_InvalidLocationCode, R.Button_OK);
                        }
                    }
                }
                else if (scanType == 0)
                {
                    if (this._viewModel.ScanningPerson)
                    {
                        Tuple<int, string> saveResult = this._viewModel.SaveScannedBadge(scannedValue);
                        // Item1 carries a numeric status cast to SaveStatus, and Item2 carries a
                        // message.
                        SaveStatus saveStatus = (SaveStatus)saveResult.Item1;
                        string saveMessage = saveResult.Item2;

                        // The three cached or uploaded statuses continue silently; every other
                        // status, including unknown values, shows the same error popup.
                        switch (saveStatus)
                        {
                            case SaveStatus.FailedToSave:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                            case SaveStatus.UploadFailedSaveFailed:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                            case SaveStatus.LocalSaveException:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                            case SaveStatus.GeneralException:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                            case SaveStatus.Invalid:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                            case SaveStatus.SavedToCache:
                                break;
                            case SaveStatus.Uploaded:
                                break;
                            case SaveStatus.UploadFailedSavedToCache:
                                break;
                            default:
                                await DisplayMessagePopup(R.Error, $"There was an error saving the scan.", "OK");
                                break;
                        }
                    }
                }
                // Runs after every processed value, whatever the outcome, and on Android it also
                // restarts the rebuild timer.
                this.InitializeScanner();
            });
        }
        private async void PlaySoundAndVibrate()
        {
            // Vibration and sound run on a worker thread; the caller does not await this async
            // void method.
            await Task.Run(() => 
            {
                Helpers.DeviceInteraction.SystemFunctions.Vibrate(2);
                Helpers.DeviceInteraction.SystemFunctions.PlayDefaultNotificationSound();
            });
        }

        private void ToggleTorch_Tapped(object sender, EventArgs e)
        {
            if (this._scanner != null)
            {
                this._scanner.IsTorchOn = !this._scanner.IsTorchOn;
                // Mirrors the torch state into the view model so bound UI reflects it.
                this._viewModel.TorchIsOn = this._scanner.IsTorchOn;
            }
        }

        private async void FinishedScanning_Clicked(object sender, EventArgs e)
        {
            // Popping the page triggers OnDisappearing, which releases the scanner.
            await this.Navigation.PopAsync(false);
        }

        private async void ManualEntry_Clicked(object sender, EventArgs e)
        {
            // The manual entry page starts from the client code and location ID already held by
            // the view model.
            ManualEntryPage manualEntryPage = new ManualEntryPage(this._viewModel.ScannedClientCode, this._viewModel.ScannedLocationID);

            await this.Navigation.PushAsync(manualEntryPage, false);
        }
    }
}
