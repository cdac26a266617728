/*
 * Hosts a rear-camera barcode reader that shows one scan at a time to subscribers of BadgeScanned.
 * The constructor checks camera permission asynchronously and then calls Enable, which builds the
 * camera view and binds its IsDetecting and IsTorchOn to this control's properties. Changing
 * ScannerIsDetecting or TorchIsOn therefore starts, stops or lights the camera. An accepted
 * detection turns detection off, beeps, vibrates and raises the event after a short delay, and the
 * camera stays paused until Enable, Reset or Toggle turns detection back on.
 */
using System;
using System.Threading.Tasks;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;

using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.DeviceInteraction;
using DORLALIA.Services.DevicePermissions;

using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

namespace DORLALIA.Resources.Controls;

public partial class BadgeScanner : ContentView
{
    private IDevicePermissionService _devicePermissionService = App.Resolve<IDevicePermissionService>();

    private IAppMessenger _messenger => AppMessenger.Shared;

    /// <summary>
    /// This view is not added to ScannerContainer here; RecreateCameraView replaces it with a
    /// configured view that is bound and subscribed.
    /// </summary>
    private CameraBarcodeReaderView _scanner = new()
    {
        CameraLocation = CameraLocation.Rear
    };

    protected Plugin.Maui.Audio.IAudioManager _audioManager;
    protected Plugin.Maui.Audio.IAudioPlayer _audioPlayer;

    /// <summary>
    /// Starts at construction time, so any detection in the first 2000 ms after construction is
    /// rejected by the debounce.
    /// </summary>
    private TimeSpan _lastScan = ScanNow;
    /// <summary>
    /// Uses the same 82-unit inset that SetScannerWidth applies once a real width is known.
    /// </summary>
    private Microsoft.Maui.GridLength _centerBarWidth = new Microsoft.Maui.GridLength(AppDimensions.ScreenWidth - 82);
    private double _scannerWidth = 250;
    private bool _scannerIsDetecting = false;
    private bool _torchIsOn = false;
    private bool _scannerEnabled = false;
    private bool _hasCameraPermission = false;

    public BadgeScanner()
    {
        InitializeComponent();
        GetCameraPermission();
        CreateAudioManager();
        SizeChanged += OnScannerSizeChanged;
    }

    /// <summary>
    /// The camera view is built once the permission answer arrives, since Enable needs it.
    /// </summary>
    private async void GetCameraPermission()
    {
        HasCameraPermission = await _devicePermissionService.IsPermissionGranted<Microsoft.Maui.ApplicationModel.Permissions.Camera>();
        Enable();
    }

    private async void CreateAudioManager()
    {
        try
        {
            _audioManager = new Plugin.Maui.Audio.AudioManager();
            _audioPlayer = _audioManager.CreatePlayer(await FileSystem.OpenAppPackageFileAsync("beep.wav"));
        }
        catch (Exception)
        {
            // ignore to suppress SourceGen issue
        }
    }

    #region delegates

    public delegate void BadgeScannedHandler(object sender, BarcodeDetectionEventArgs args);

    private BadgeScannedHandler _badgeScannedHandler;
    private readonly object _lockThis = new object();

    /// <summary>
    /// Add and remove share one lock, so concurrent subscribers cannot lose each other's changes to
    /// the multicast delegate.
    /// </summary>
    public event BadgeScannedHandler BadgeScanned
    {
        add { lock (_lockThis) { _badgeScannedHandler += value; } }
        remove { lock (_lockThis) { _badgeScannedHandler -= value; } }
    }

    #endregion

    /// <summary>
    /// Time since year 1, so it keeps growing across midnight.
    /// </summary>
    public static TimeSpan ScanNow => TimeSpan.FromTicks(DateTime.UtcNow.Ticks);

    public GridLength CenterBarWidth
    {
        get => _centerBarWidth;
        set
        {
            _centerBarWidth = value;
            OnPropertyChanged();
        }
    }
    public double ScannerWidth
    {
        get => _scannerWidth;
        set
        {
            _scannerWidth = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(ScannerMidLineWidth));
        }
    }

    /// <summary>
    /// Follows ScannerWidth, which is why the ScannerWidth setter also raises change notification
    /// for it, e.g. 308 gives 166.
    /// </summary>
    double ScannerMidLineWidth => ScannerWidth - 142;

    public Color ScannerStatusColor => ScannerIsDetecting ? Colors.Red : Colors.Green;

    public bool ScannerIsDetecting
    {
        get => _scannerIsDetecting;
        set
        {
            _scannerIsDetecting = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(ScannerStatusColor));
        }
    }

    public bool TorchIsOn
    {
        get => _torchIsOn;
        set
        {
            _torchIsOn = value;
            OnPropertyChanged();
        }
    }

    public bool ScannerEnabled
    {
        get => _scannerEnabled;
        set
        {
            _scannerEnabled = value;
            OnPropertyChanged();
        }
    }

    public bool ShowPermissionRequired => !HasCameraPermission;

    public bool HasCameraPermission
    {
        get => _hasCameraPermission;
        set
        {
            _hasCameraPermission = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(ShowPermissionRequired));
        }
    }

    private void OnScannerBarcodesDetected(object sender, BarcodeDetectionEventArgs args)
    {
        // Detections are dropped unless ScannerEnabled has been set true, independently of the
        // camera's own IsDetecting state.
        if (!ScannerEnabled)
            return;

        if (!String.IsNullOrEmpty(args.Results[0].Value))
        {
            // Debounce of 2000 ms: if the last accepted scan was at 10.0 s, a detection at 11.5 s
            // fails (12.0 < 11.5 is false) and one at 12.1 s passes.
            if ((_lastScan.Add(TimeSpan.FromMilliseconds(2000)) < ScanNow))
            {
                _lastScan = ScanNow;

                if (ScannerIsDetecting)
                {
                    // Clearing this through the binding stops the camera, so only one dispatch
                    // happens per accepted scan, even if more frames arrive before the UI thread
                    // runs it.
                    ScannerIsDetecting = false;

                    // The detection callback may not run on the UI thread, so the audio, vibration
                    // and event are marshalled through the Dispatcher.
                    Dispatcher.Dispatch(() => { ProcessScan(this, args); });
                }
            }
        }
    }

    private async void ProcessScan(object sender, BarcodeDetectionEventArgs args)
    {
        try
        {
            // _audioPlayer stays null if CreateAudioManager failed; the catch keeps the scan going
            // without sound.
            _audioPlayer.Play();
        }
        catch (Exception)
        {
            // ignore to suppress SourceGen error
        }

        if (!String.IsNullOrEmpty(args.Results[0].Value))
        {
            SystemFunctions.DeviceVibrate(2);

            // Gives the beep and vibration time to start before subscribers react to the scan.
            await Task.Delay(500);

            _badgeScannedHandler?.Invoke(this, args);
        }
    }

    private void OnScannerSizeChanged(object sender, EventArgs e)
    {
        SetScannerWidth(WidthRequest);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        SetScannerWidth(width);
    }

    private void SetScannerWidth(double width)
    {
        // Caps the width at 350; e.g. 400 gives WidthRequest 350, CenterBarWidth 268 and
        // ScannerWidth 308, while 300 gives 300, 218 and 258.
        WidthRequest = width > 350 ? 350 : width; // set max width allowed, set height in xaml
        // Skips the derived sizes when the width is zero or negative, e.g. before layout has
        // assigned a real size.
        if (WidthRequest > 0)
        {
            CenterBarWidth = new GridLength(WidthRequest - 82);
            ScannerWidth = WidthRequest - 42;
        }
    }

    public void Reset()
    {
        // Going through Disable then Enable rebuilds the camera view and then restarts detection,
        // if permission was granted.
        Disable();
        Enable();
    }

    public void Toggle()
    {
        ScannerIsDetecting = !ScannerIsDetecting;
    }

    public void Enable()
    {
        if (HasCameraPermission)
        {
            RecreateCameraView();
            ScannerIsDetecting = true;
        }
        else
        {
            // Without permission no camera view is built, and detection is only marked off.
            ScannerIsDetecting = false;
        }
    }

    public void Disable()
    {
        ScannerIsDetecting = false;
    }

    public void RecreateCameraView()
    {
        if (HasCameraPermission)
        {
            // Clears the old view from the container first, so the container never holds two
            // camera views.
            ScannerContainer.Children.Clear();

            _scanner = new CameraBarcodeReaderView
            {
                CameraLocation = CameraLocation.Rear,
                IsDetecting = false,
                IsTorchOn = false
            };

            _scanner.Options = new BarcodeReaderOptions
            {
                AutoRotate = false,
                Multiple = false,
                TryHarder = true,
                TryInverted = false
            };
            _scanner.SetBinding(CameraBarcodeReaderView.IsDetectingProperty, new Binding(nameof(ScannerIsDetecting), source: this));
            _scanner.SetBinding(CameraBarcodeReaderView.IsTorchOnProperty, new Binding(nameof(TorchIsOn), source: this));
            _scanner.BarcodesDetected += OnScannerBarcodesDetected;
            ScannerContainer.Children.Add(_scanner);
        }
    }
}
