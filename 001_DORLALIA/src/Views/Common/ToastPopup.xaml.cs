/*
 * Self-bound popup that shows a message styled by ToastStyle and dismisses itself. The border
 * width, frame colours and text colour are all computed from ToastType; Error gets its own colours
 * and a 2-unit border instead of 1. Setting ToastType raises change notices for all four, so the
 * bound XAML restyles.
 */
using CommunityToolkit.Maui.Layouts;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Views.Base;
using Color = Microsoft.Maui.Graphics.Color;

namespace DORLALIA.Views.Common;

public partial class ToastPopup : ELLETECPopupPage
{
    public double FrameBorderWidth { get { return (ToastType == ToastStyle.Error) ? 2 : 1; } }
    public Color FrameBackgroundColor { get { return (ToastType == ToastStyle.Error) ? AppColors.ToastErrorBackground : AppColors.ToastBackground; } }
    public Color FrameBorderColor { get { return (ToastType == ToastStyle.Error) ? AppColors.ToastErrorBorder : AppColors.ToastBorder; } }
    public Color MessageTextColor { get { return (ToastType == ToastStyle.Error) ? AppColors.ErrorText : AppColors.AppText; } }

    private ToastStyle _toastType = ToastStyle.Information;
    public ToastStyle ToastType
    {
        get => _toastType;
        set
        {
            SetValue(ref _toastType, value);
            OnPropertyChanged("MessageTextColor");
            OnPropertyChanged("FrameBorderColor");
            OnPropertyChanged("FrameBorderWidth");
            OnPropertyChanged("FrameBackgroundColor");
        }
    }

    private string _messageText = String.Empty;
    public string MessageText
    {
        get => _messageText;
        set => SetValue(ref _messageText, value);
    }

    private int _displayMillis = 3000;

    public ToastPopup(string messageText, ToastStyle toastType = ToastStyle.Information, int displayMillis = 3000)
	{
        MessageText = messageText;
        ToastType = toastType;
        _displayMillis = displayMillis;

        // Set before InitializeComponent so the XAML bindings resolve against this popup's own
        // properties from the start.
        BindingContext = this;

        InitializeComponent();
    }

    protected async override Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();
        // Not awaited. The countdown of _displayMillis (3000 ms by default) starts once the popup
        // has finished animating in, and then CloseMe runs.
        WaitAndClose();
    }

    private async void WaitAndClose()
    {
        await Task.Delay(_displayMillis);
        CloseMe();
    }

    private void OnFrameSizeChanged(object sender, EventArgs e)
    {
        // Caps the popup's width. For example, with _screenWidth 400, a Width of 360 or more is
        // requested back down to 300.
        if (Width >= (_screenWidth*0.90))
        {
            WidthRequest = (_screenWidth * 0.75);
        }
    }
}
