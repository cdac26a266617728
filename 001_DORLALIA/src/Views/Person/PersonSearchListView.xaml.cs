/*
 * Shows the people found for the scanned client code and location, and checks a chosen person in.
 * The view model is built from the scan state when the page is created and becomes the page's
 * binding context. Appearing, auto-search, refresh and load-more all run the search through
 * LoadItemList, which hides the wait notice afterwards. Selecting a row asks for confirmation
 * before calling the view model's check-in and reporting the outcome in a toast.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Person;

public partial class PersonSearchListView : BaseContentPage
{
    /// <summary>
    /// Receives the scanned client code and location ID as they stand when the page is created;
    /// field initializers run before the constructor, so the binding below gets this instance.
    /// </summary>
    protected virtual ViewModels.Entry.PersonSearchViewModel _viewModel { get; set; } = new(ScanState.ScannedClientCode, ScanState.ScannedLocationID);
    /// <summary>
    /// Blocks a second selection from starting while the confirmation popup for the first is still
    /// awaited.
    /// </summary>
    private bool _loading = false;
    public PersonSearchListView()
    {
        this.InitializeComponent();
        this.BindingContext = this._viewModel;
    }

    /// <summary>
    /// Runs on every appearance, so returning to the page shows the wait notice and repeats the
    /// search.
    /// </summary>
    protected async override void OnAppearing()
    {
        base.OnAppearing();
        await ShowPleaseWait("PersonSearchListView");
        await LoadItemList();
    }

    protected async Task ShowPleaseWait(string task, string? message = null) => await Common.WaitNotificationManager.ShowPleaseWait(task, message);

    protected async Task HidePleaseWait(string task) => await Common.WaitNotificationManager.HidePleaseWait(task);

    /// <summary>
    /// Every caller except OnRefreshList shows the wait notice first; this method hides it once the
    /// search finishes, then clears the refresh flag.
    /// </summary>
    protected virtual async Task LoadItemList(bool resetList = true)
    {
        await _viewModel.SearchPeople();
        await Common.WaitNotificationManager.ForceHidePleaseWait("PersonSearchListView LoadItemList");
        _viewModel.IsListRefreshing = false;
    }
    protected virtual async void OnAutoSearch(object sender, EventArgs args)
    {
        await ShowPleaseWait("PersonSearchListView OnAutoSearch");
        await LoadItemList();
    }

    private async void OnRefreshList(object sender, EventArgs e)
    {
        await LoadItemList();
        _viewModel.IsListRefreshing = false;
    }

    protected virtual async void OnLoadMoreItem(object sender, EventArgs e)
    {
        // Load More Contacts
        await ShowPleaseWait("PersonSearchListView OnLoadMoreItems");
        await LoadItemList(false);
    }

    private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        if (_loading) return;
        _loading = true;
        if (e.SelectedItem is Models.Person.PersonSearchModel)
        {
            Models.Person.PersonSearchModel? person = e.SelectedItem as Models.Person.PersonSearchModel;
            if (person != null)
            {
                // Only a Yes answer proceeds to the check-in.
                if (await App.DisplayMessagePopup(AppStrings.Title_CheckIn, AppStrings.Message_RequestCheckIn + " " + person.FullName + "?", AppStrings.Button_Yes, AppStrings.Button_No))
                {
                    // check in the person
                    bool status = _viewModel.CheckIn(person);
                    if (status)
                    {
                        ShowToast(person.FullName + " " + AppStrings.Message_CheckInSuccessful);
                    }
                    else ShowToast(person.FullName + " " + AppStrings.Message_CheckInFailed);
                }
            }
        }
        _loading = false;
    }
    private async void OnPressHold(object sender, LongPressCompletedEventArgs e)
    {
        try
        {
            View? img = sender as View;
            Models.Person.PersonSearchModel? item = img?.BindingContext as Models.Person.PersonSearchModel;
        }
        catch (Exception)
        {
        }
    }
    private void OnTouched(object sender, TouchGestureCompletedEventArgs e)
    {

    }
}
