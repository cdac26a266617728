/*
 * Captures a manual entry for the client code and location ID taken from the shared scan state,
 * using a ManualEntryPageViewModel that validates and saves it. Each text change re-runs
 * validation, and Save proceeds only when the view model reports valid data. A wait notice is
 * shown around the save, then a toast or popup chosen by the returned status. The back button is
 * consumed, so the page is left only through Continue Scanning, which asks for confirmation when
 * data has changed.
 */
#nullable enable
using DORLALIA.Helpers;
using AppStates = DORLALIA.Helpers.AppStates;
using Enums = DORLALIA.Helpers.Enums;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Entry;
using DORLALIA.Views.Base;
using DORLALIA.Views.Common;

namespace DORLALIA.Views.Entry
{
    public partial class ManualEntryPage : BaseContentPage
    {
        private ManualEntryPageViewModel _viewModel;

        public ManualEntryPage()
        {
            // The scan state is read once here, so it must already hold the scanned values when
            // the page is constructed.
            _viewModel = new ManualEntryPageViewModel(AppStates.ScanState.ScannedClientCode, AppStates.ScanState.ScannedLocationID);
            InitializeComponent();
            BindingContext = _viewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the page stays open and changed
            // data cannot be dropped without the confirmation prompt.
            return true;
        }

        private async void SaveButton_Clicked(object sender, System.EventArgs e)
        {
            if (_viewModel.DataIsValid)
            {
                await WaitNotificationManager.ShowPleaseWait("ManualEntryPage", "SaveButton_Clicked");
                // SaveData is not awaited and hides the wait notice itself after the save returns.
                SaveData();
            }
        }

        private async void SaveData()
        {
            System.Tuple<int, string> saveResult = await _viewModel.SaveData();
            await WaitNotificationManager.HidePleaseWait("SaveData");

            // Item1 is cast to SaveStatus, and a value matching none of the cases below shows
            // nothing.
            Enums.SaveStatus saveStatus = (Enums.SaveStatus)saveResult.Item1;
            string saveMessage = saveResult.Item2;

            switch (saveStatus)
            {
                case Enums.SaveStatus.Uploaded:
                    ShowToast(AppStrings.Message_EntryUploaded);
                    break;
                case Enums.SaveStatus.SavedToCache:
                    ShowToast(AppStrings.Message_EntrySaved);
                    break;
                case Enums.SaveStatus.UploadFailedSavedToCache:
                    await DisplayMessagePopup(AppStrings.AppName, AppStrings.Error_UploadButSaved, AppStrings.Button_OK);
                    break;
                case Enums.SaveStatus.LocalSaveException:
                    // Exception statuses show the view model's raw message instead of a localized
                    // string.
                    await DisplayAlert("LocalSaveException", saveMessage, AppStrings.Button_OK);
                    break;
                case Enums.SaveStatus.GeneralException:
                    await DisplayAlert("GeneralException", saveMessage, AppStrings.Button_OK);
                    break;
                case Enums.SaveStatus.Failed:
                    await DisplayAlert(AppStrings.Error, AppStrings.Error_FailToSave, AppStrings.Button_OK);
                    break;
            }
        }

        private async void ContinueScanning_Clicked(object sender, System.EventArgs e)
        {
            bool okToContinue = true;
            if (_viewModel.HasDataChanged())
            {
                okToContinue = await DisplayMessagePopup(AppStrings.Title_PleaseConfirm, AppStrings.Manual_AbandonEntryQuestion, AppStrings.Button_Yes, AppStrings.Button_No);
            }

            if (okToContinue)
            {
                await Navigation.PopAsync(false);
            }
        }

        private void TextEntry_Changed(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
        {
            // The validation result is discarded here.
            _viewModel.IsDataValid();
        }
    }
}
