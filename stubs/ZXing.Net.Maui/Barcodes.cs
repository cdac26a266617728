// Stand-in for the ZXing.Net.Maui packages, which no registry here serves. Only the members the app
// calls, written from those calls. The camera is a device: the platform hands a code it sees to
// CameraBarcodeReaderView.OnCodeSeen, and the view reports it only while IsDetecting is on.
namespace ZXing.Net.Maui
{
    public enum CameraLocation { Rear, Front }

    public class BarcodeResult
    {
        public string Value { get; init; }
    }

    public class BarcodeDetectionEventArgs : EventArgs
    {
        public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;
        public BarcodeResult[] Results { get; }
    }

    public class BarcodeReaderOptions
    {
        public bool AutoRotate { get; set; }
        public bool Multiple { get; set; }
        public bool TryHarder { get; set; }
        public bool TryInverted { get; set; }
    }
}

namespace ZXing.Net.Maui.Controls
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
    }

    public class CameraBarcodeReaderView : View
    {
        public static readonly BindableProperty IsDetectingProperty =
            BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);
        public static readonly BindableProperty IsTorchOnProperty =
            BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(CameraBarcodeReaderView), false);
        public static readonly BindableProperty CameraLocationProperty =
            BindableProperty.Create(nameof(CameraLocation), typeof(CameraLocation), typeof(CameraBarcodeReaderView), CameraLocation.Rear);

        public bool IsDetecting { get => (bool)GetValue(IsDetectingProperty); set => SetValue(IsDetectingProperty, value); }
        public bool IsTorchOn { get => (bool)GetValue(IsTorchOnProperty); set => SetValue(IsTorchOnProperty, value); }
        public CameraLocation CameraLocation { get => (CameraLocation)GetValue(CameraLocationProperty); set => SetValue(CameraLocationProperty, value); }
        public BarcodeReaderOptions Options { get; set; } = new();

        public event EventHandler<BarcodeDetectionEventArgs> BarcodesDetected;

        /// <summary>The camera saw a code; returns whether the view reported it.</summary>
        public bool OnCodeSeen(string value)
        {
            if (!IsDetecting)
                return false;
            BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs([new BarcodeResult { Value = value }]));
            return true;
        }
    }
}
