/*
 * Runs the upload screen. It creates its view model, binds the page to it, and sends button taps
 * to navigation, the system settings screen or view-model calls. While the page is visible it
 * listens for item-uploaded messages, so the pending count only changes on screen. The camera
 * permission check runs once, guarded by a flag that the start button clears when scanning isn't
 * allowed, so the next appearance checks again.
 */
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Helpers.Constants;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Upload;
using DORLALIA.Views.Base;
using DORLALIA.Views.Common;
using DORLALIA.Views.Entry;
using DORLALIA.Views.Login;

namespace DORLALIA.Views.Upload;

public partial class UploadPage : BaseContentPage
{
    #region Fields

    UploadPageViewModel _viewModel;
    /// <summary>
    /// Set to true on the first appearance so later appearances skip the check; only
    /// StartButton_Clicked resets it.
    /// </summary>
    bool _permissionChecked = false;

    #endregion

    #region Constructor

    /// <summary>
    /// The view model exists before InitializeComponent and becomes the binding context after it,
    /// so the bindings resolve against this instance.
    /// </summary>
    public UploadPage()
    {
        // Initialize properties.
        _viewModel = new UploadPageViewModel();

        // Initialize component.
        InitializeComponent();

        // Set the binding context.
        BindingContext = _viewModel;
    }

    #endregion

    #region Event Handlers

    protected override void OnAppearing()
    {
        // Call base first so it can (ideally) process any navigation parameters.
        base.OnAppearing();

        // Status text is recomputed on every appearance, not once in the constructor.
        _viewModel.SetStatusText();
        // Paired with the Unregister in OnDisappearing so a hidden page gets no notifications.
        _messenger.Register<ItemUploadedNotification>(this, HandleItemUploadedNotification);

        // Check permissions when the page is visible.
        if (!_permissionChecked)
        {
            _permissionChecked = true;
            _viewModel.CheckCameraPermission();
        }
    }

    protected override void OnDisappearing()
    {
        _messenger.Unregister<ItemUploadedNotification>(this);
        base.OnDisappearing();
    }

    async void GetItems()
    {
        try
        {
            _viewModel.GetItemsToUpload();
        }
        catch (Exception)
        {
            await App.DisplayAlert(AppStrings.Error, AppStrings.Error_PendingUpload, AppStrings.OK);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        HandleBackButtonPress();

        // Returning true marks the back press as handled, so the default back navigation does not
        // happen.
        return true;
    }

    protected async void HandleBackButtonPress()
    {

    }

    void HandleItemUploadedNotification(object s, ItemUploadedNotification n)
    {
        // The count is replaced with the remaining total in the message instead of being
        // decremented.
        _viewModel.UploadCount = n.ItemsRemaining;
    }

    #endregion

    #region Control Events

    async void StartButton_Clicked(object sender, EventArgs e)
    {
        if (_viewModel.CanScan)
        {
            await WaitNotificationManager.ShowPleaseWait(nameof(UploadPage), "Preparing Scanner");
            await Shell.Current.GoToAsync(nameof(ScannerPage));
        }
        else
        {
            // Permission likely denied. Reset flag so we can try again (e.g. after user goes to settings).
            _permissionChecked = false;

            // Only way to re-ask after denial is to go to settings.
            AppInfo.Current.ShowSettingsUI();
        }
    }

    async void LoginButton_Clicked(object sender, EventArgs e)
    {
        if (_viewModel.LoginButtonIsVisible)
            await Shell.Current.GoToAsync(nameof(LoginPage));
    }

    async void OnRequestLocationAccess(object sender, EventArgs e)
    {
        await _viewModel.TestForLocationAccess();

        // Settings open only if the test still reports that access is missing.
        if (_viewModel.NeedsLocationAccess)
        {
            AppInfo.Current.ShowSettingsUI();
        }
    }

    async void OnResetLocation(object sender, EventArgs e)
    {
        bool okToReset = await DisplayMessagePopup(AppStrings.Title_PleaseConfirm, AppStrings.Message_ChangeLocation,
            AppStrings.Button_Yes, AppStrings.Button_No);

        if (okToReset)
        {
            ScanState.Reset();
        }

        // Runs whether or not the reset was confirmed.
        _viewModel.SetStatusText();
    }

    async void ManualEntry_Clicked(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("ManualEntry");
    }

    async void BrowsePersonnel_Clicked(object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync("PersonSearch");
    }

    #endregion
}
