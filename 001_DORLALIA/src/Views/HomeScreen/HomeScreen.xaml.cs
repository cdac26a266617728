/*
 * Drives the home page: it binds an upload view model, keeps the status text and permissions
 * current, and sends button taps to Shell navigation or the system settings screen. Each
 * appearance refreshes the status text and subscribes to item-uploaded messages, and the page
 * unsubscribes when it disappears. The camera permission check runs only while its flag is clear,
 * so a start tap without scan rights leads to settings and a fresh check on return.
 */
using CommunityToolkit.Mvvm.Messaging;
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;
using Application = Microsoft.Maui.Controls.Application;

namespace DORLALIA.Views.HomeScreen;

public partial class HomeScreen : BaseContentPage
{
   #region Fields

   /// <summary>
   /// Created in the constructor before InitializeComponent and set as the BindingContext; every
   /// handler below reads or drives it.
   /// </summary>
   private ViewModels.Upload.UploadPageViewModel _viewModel;
   /// <summary>
   /// Limits the camera permission check to the first appearance until StartButton_Clicked clears
   /// it.
   /// </summary>
   private bool _permissionChecked = false;
   #endregion

   #region ctor / onAppearing
   public HomeScreen()
   {
      _viewModel = new ViewModels.Upload.UploadPageViewModel();
      InitializeComponent();
      BindingContext = _viewModel;
   }

   protected override async void OnAppearing()
   {
      base.OnAppearing();

      _viewModel.SetStatusText();

      // Paired with the Unregister in OnDisappearing, so the page holds a registration only while
      // visible.
      _messenger.Register<ItemUploadedNotification>(this, HandleItemUploadedNotification);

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

   private void HandleItemUploadedNotification(object s, ItemUploadedNotification n)
   {
   }

   #endregion

   #region events handling

   private async void StartButton_Clicked(object sender, EventArgs e)
   {
      // When scanning is allowed, a please-wait notice is shown before the scanner route is
      // opened.
      if (_viewModel.CanScan)
      {
         await Common.WaitNotificationManager.ShowPleaseWait("HomeScreen", "Preparing Scanner");
         await Shell.Current.GoToAsync("ScannerPage");
      }
      else
      {
         _permissionChecked = false; // checking again; so that it gets refreshed on navigating back from Settings
         AppInfo.Current.ShowSettingsUI();
      }
   }

   private async void OnRequestLocationAccess(object sender, EventArgs e)
   {
      // Test for location access
      await _viewModel.TestForLocationAccess();

      // If we have found that we do not have location access
      // we need to request access from the user.
      if (_viewModel.NeedsLocationAccess)
      {
         AppInfo.Current.ShowSettingsUI();
      }
   }

   private async void OnResetLocation(object sender, EventArgs e)
   {
      // Awaits the user's yes/no choice; only a yes clears the scan state.
      bool okToReset = await DisplayMessagePopup(
            title: AppStrings.Title_PleaseConfirm,
            message: AppStrings.Message_ChangeLocation,
            okCaption: AppStrings.Button_Yes,
            cancelCaption: AppStrings.Button_No);

      if (okToReset)
      {
         Helpers.AppStates.ScanState.Reset();
      }

      // Runs whether or not the reset was confirmed, so the status text matches the current scan
      // state.
      _viewModel.SetStatusText();
   }

   #endregion

   /// <summary>
   /// Manual entry and personnel search are plain Shell route navigations with no checks.
   /// </summary>
   private async void ManualEntry_Clicked(object sender, EventArgs e)
   {
      await Shell.Current.GoToAsync("ManualEntry");
   }

   private async void BrowsePersonnel_Clicked(object sender, EventArgs e)
   {
      await Shell.Current.GoToAsync("PersonSearch");
   }
}
