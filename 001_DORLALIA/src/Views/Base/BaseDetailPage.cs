/*
 * Generic edit-page base that keeps a view model's dirty state, the toolbar and leaving the page
 * in step. A back press and opening the side menu both check HasDataChanged, then save, discard or
 * ask. Each save path calls CollectDataToSave, validates, and calls the view model's SaveData. Any
 * reply other than AppConstants.OK counts as a failure and is shown through HttpUtil. A wait popup
 * is shown before a save starts and is hidden inside the save method, which is async void and not
 * awaited. CloseMe always broadcasts a DataUpdatedNotification before popping the page.
 */
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.Utility;
using DORLALIA.Models.Base;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Base;
using DORLALIA.Views.Common;
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Views.Base
{
    public abstract class BaseDetailPage<TModel, TViewModel> : ELLETECContentPage
        where TModel : BaseModel, new()
        where TViewModel : BaseDetailPageViewModel<TModel>, new()
    {
        /// <summary>
        /// This class never assigns it, so derived pages must set it before any handler or
        /// UpdateToolbar runs, because they dereference it without a null check.
        /// </summary>
        protected TViewModel _viewModel;
        protected ToolbarItem _undoToolItem = new ToolbarItem() { IconImageSource = AppImages.Undo };
        protected ToolbarItem _saveToolItem = new ToolbarItem() { IconImageSource = AppImages.Save };
        /// <summary>
        /// Set only after an OK save. CloseMe reads it to choose which notification to send and
        /// whether to hide the wait popup.
        /// </summary>
        protected bool _dataWasSaved = false;

        public BaseDetailPage()
        {
            _dataWasSaved = false;

            _undoToolItem.Clicked += OnUndoClicked;
            _saveToolItem.Clicked += OnSaveClicked;

            HideSoftInputOnTapped = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Hook for derived pages' change events. It only refreshes the Save and Undo items to
        /// match HasDataChanged.
        /// </summary>
        protected virtual void OnDataChanged(object sender, EventArgs e)
        {
            UpdateToolbar();
        }

        protected virtual void OnBackTapped(object sender, EventArgs args)
        {
            OnBackButtonPressed();
        }

        /// <summary>
        /// With unchanged data the page closes at once. With auto-save it saves and closes without
        /// asking. Otherwise the Yes/No/Cancel answer picks save-and-close, close without saving,
        /// or stay on the page. Any exception is logged and the page closes anyway.
        /// </summary>
        public async override void HandleBackButtonPress()
        {
            try
            {
                if (!_viewModel.HasDataChanged())
                {
                    CloseMe();
                }
                else
                {
                    if (AppSettings.AutoSaveChanges)
                    {
                        await ShowPleaseWait("BaseDetailPage HandleBackButtonPress AutoSaveChanges");
                        // SaveAndClose is not awaited. It hides the wait popup itself once
                        // validation or the save finishes, and it closes the page only on success.
                        SaveAndClose();
                    }
                    else
                    {
                        SaveDataResponse saveResponse = await ShowSaveChangesPopup();
                        switch (saveResponse)
                        {
                            case SaveDataResponse.Yes:
                                await ShowPleaseWait("BaseDetailPage HandleBackButtonPress Save");
                                SaveAndClose();
                                break;
                            case SaveDataResponse.No:
                                CloseMe();
                                break;
                            case SaveDataResponse.Cancel:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
                CloseMe();
            }
        }

        /// <summary>
        /// Acts only when the side-menu flag is set and data has changed; otherwise this does
        /// nothing.
        /// </summary>
        protected async override void OnMainPageIsPresentedChanged(object sender, EventArgs e)
        {
            try
            {
                if (_sideMenuIsOpen)
                {
                    // if we are trying to open the side menu, open it if data hasn't changed else ask to save and drop through if autosave is set
                    if (_viewModel.HasDataChanged())
                    {
                        if (AppSettings.AutoSaveChanges)
                        {
                            await ShowPleaseWait("BaseDetailPage OnMainPageIsPresentedChanged");
                            // Saves but leaves the menu alone; SaveData closes the menu only if
                            // validation or the save fails.
                            SaveData();
                        }
                        else
                        {
                            // The menu is shut before asking. PromptToSaveChanges reopens it only
                            // after a successful Yes save, or after No discards the edits.
                            CloseSideMenu();
                            PromptToSaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnMainPageIsPresentedChanged Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Yes saves and opens the menu on success. No rolls the edits back before opening it.
        /// Cancel keeps the menu closed.
        /// </summary>
        protected async virtual void PromptToSaveChanges()
        {
            try
            {
                SaveDataResponse saveResponse = await ShowSaveChangesPopup();
                switch (saveResponse)
                {
                    case SaveDataResponse.Yes:
                        await ShowPleaseWait("BaseDetailPage PromptToSaveChanges");
                        SaveAndOpenMenu();
                        break;
                    case SaveDataResponse.No:
                        await UndoChanges();
                        OpenSideMenu();
                        break;
                    case SaveDataResponse.Cancel:
                        CloseSideMenu();
                        break;
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("PromptToSaveChanges Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Hook run first in every save path, before IsDataValid. Overrides should move pending
        /// input from the controls into what the view model validates and saves. The default only
        /// waits 10 ms.
        /// </summary>
        public virtual async Task CollectDataToSave()
        {
            await Task.Delay(10);
        }

        /// <summary>
        /// Runs after the view model has undone its changes, so overrides can refresh the controls
        /// from the restored state. The default only waits 10 ms.
        /// </summary>
        public virtual async Task RestoreData()
        {
            await Task.Delay(10);
        }

        public virtual async Task UndoChanges()
        {
            try
            {
                // The view model is rolled back first because RestoreData and UpdateToolbar both
                // read its rolled-back state.
                _viewModel.UndoChanges();
                await RestoreData();
                UpdateToolbar();
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("UndoChanges Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Saves without leaving the page. The caller shows the wait popup first, and both the
        /// invalid and the saved branches hide it here. Invalid data shows GetInvalidDataMessage. A
        /// non-OK reply shows the last HTTP error. An OK reply applies the changes and marks the
        /// page saved.
        /// </summary>
        protected virtual async void SaveData()
        {
            try
            {
                await CollectDataToSave();
                if (!_viewModel.IsDataValid())
                {
                    await HidePleaseWait("BaseDetailPage SaveData");
                    // On the side-menu auto-save path the menu is already open, so it is closed
                    // before the error is shown.
                    if (_sideMenuIsOpen)
                    {
                        CloseSideMenu();
                    }

                    await App.DisplayAlert(AppStrings.Title_ErrorsFound,
                                            _viewModel.GetInvalidDataMessage(),
                                            AppStrings.Button_OK);
                }
                else
                {
                    string response = await _viewModel.SaveData();
                    await HidePleaseWait("BaseDetailPage Data Saved");

                    if (response != AppConstants.OK)
                    {
                        if (_sideMenuIsOpen)
                        {
                            CloseSideMenu();
                        }

                        await HttpUtil.DisplayLastErrorDialog();
                    }
                    else
                    {
                        // Changes are applied only after an OK reply; a failed save doesn't apply
                        // them.
                        _viewModel.ApplyDataChanges();
                        _dataWasSaved = true;
                    }

                    UpdateToolbar();
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("SaveData Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Same steps as SaveData, used for the side-menu Yes answer. The menu opens only on a
        /// successful save; invalid data or a failed reply leaves it closed and the page in place.
        /// </summary>
        protected async virtual void SaveAndOpenMenu()
        {
            try
            {
                await CollectDataToSave();
                if (!_viewModel.IsDataValid())
                {
                    await HidePleaseWait("BaseDetailPage SaveAndOpenMenu Invalid");
                    await App.DisplayAlert(AppStrings.Title_ErrorsFound,
                                            _viewModel.GetInvalidDataMessage(),
                                            AppStrings.Button_OK);
                }
                else
                {
                    string response = await _viewModel.SaveData();
                    await HidePleaseWait("BaseDetailPage SaveAndOpenMenu Data Saved");

                    if (response != AppConstants.OK)
                    {
                        await HttpUtil.DisplayLastErrorDialog();
                    }
                    else
                    {
                        _viewModel.ApplyDataChanges();
                        _dataWasSaved = true;
                        OpenSideMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("SaveAndOpenMenu Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Save-then-leave path used by the back button. Invalid data or a failed reply shows the
        /// error and keeps the page open.
        /// </summary>
        protected async virtual void SaveAndClose()
        {
            try
            {
                await CollectDataToSave();
                if (!_viewModel.IsDataValid())
                {
                    await HidePleaseWait("BaseDetailPage SaveAndClose Invalid");
                    await App.DisplayAlert(AppStrings.Title_ErrorsFound,
                                            _viewModel.GetInvalidDataMessage(),
                                            AppStrings.Button_OK);
                }
                else
                {
                    string response = await _viewModel.SaveData();
                    // The wait popup is hidden here on both paths. On success CloseMe runs with
                    // _dataWasSaved already true, so it skips its own hide.
                    if (response != AppConstants.OK)
                    {
                        await HidePleaseWait("BaseDetailPage SaveAndClose Data Saved");
                        await HttpUtil.DisplayLastErrorDialog();
                    }
                    else
                    {
                        await HidePleaseWait("BaseDetailPage SaveAndClose Data Saved");
                        // Sends SavedItem to listeners. CloseMe then sends a second notification
                        // with EditItem, because _dataWasSaved is now true.
                        _messenger.Send(new DataUpdatedNotification<TModel>(_viewModel.SavedItem), this);

                        _dataWasSaved = true;
                        CloseMe();
                    }
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("SaveAndClose Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Always notifies before popping: with EditItem after a save, otherwise with an empty
        /// DataUpdatedNotification. Only the unsaved branch hides the wait popup, since the save
        /// paths hide it themselves.
        /// </summary>
        protected async override void CloseMe()
        {
            try
            {
                if (_dataWasSaved)
                {
                    _messenger.Send(new DataUpdatedNotification<TModel>(_viewModel.EditItem), this);
                }
                else
                {
                    _messenger.Send(new DataUpdatedNotification<TModel>(), this);
                    await HidePleaseWait("BaseDetailPage CloseMe");
                }

                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("CloseMe Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Does nothing when there are no changes, so no wait popup is shown. SaveData is not
        /// awaited and hides the popup itself.
        /// </summary>
        protected async virtual void OnSaveClicked(object sender, EventArgs args)
        {
            try
            {
                if (_viewModel.HasDataChanged())
                {
                    await ShowPleaseWait("BaseDetailPage OnSaveClicked");
                    SaveData();
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnSaveClicked Error", ex.Message, "OK");
            }
        }

        protected async virtual void OnUndoClicked(object sender, EventArgs args)
        {
            try
            {
                bool okToUndo = await DisplayMessagePopup(
                                    AppStrings.Title_PleaseConfirm,
                                    AppStrings.Message_UndoChangesQuestion,
                                    AppStrings.Button_Yes,
                                    AppStrings.Button_No);
                // Undo runs only on a true answer from the Yes/No popup.
                if (okToUndo)
                {
                    await UndoChanges();
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert("OnUndoClicked Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// There are three states. With no changes, neither item is shown. With changes and
        /// auto-save, only Undo is shown, since leaving saves on its own. With changes and no
        /// auto-save, only Save is shown. The Contains checks keep each item in ToolbarItems at
        /// most once, and the update is posted to the main thread because it edits ToolbarItems.
        /// </summary>
        protected virtual void UpdateToolbar()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!_viewModel.HasDataChanged())
                    {
                        if (ToolbarItems.Contains(_undoToolItem)) { ToolbarItems.Remove(_undoToolItem); }
                        if (ToolbarItems.Contains(_saveToolItem)) { ToolbarItems.Remove(_saveToolItem); }
                    }
                    else
                    {
                        if (AppSettings.AutoSaveChanges)
                        {
                            if (ToolbarItems.Contains(_saveToolItem)) { ToolbarItems.Remove(_saveToolItem); }
                            if (!ToolbarItems.Contains(_undoToolItem)) { ToolbarItems.Add(_undoToolItem); }
                        }
                        else
                        {
                            if (ToolbarItems.Contains(_undoToolItem)) { ToolbarItems.Remove(_undoToolItem); }
                            if (!ToolbarItems.Contains(_saveToolItem)) { ToolbarItems.Add(_saveToolItem); }
                        }
                    }
                }
                catch { }
            });
        }
    }
}
