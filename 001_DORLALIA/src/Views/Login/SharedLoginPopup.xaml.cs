/*
 * Collects a first and last name in a popup, requires both to be non-empty and at least two
 * characters long, and reports them through the messenger as a LoginSharedNotification. Continue
 * sends the entered names and closes the popup, while disappearing sends a notification with empty
 * names.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.AppMessaging.Messages.Login;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Login;

public partial class SharedLoginPopup : ELLETECPopupPage
{
	private string _firstName = string.Empty;
	private string _lastName = string.Empty;
	public string FirstName
	{
		get => _firstName;
        set => SetValue(ref _firstName, value);
	}

	public string LastName
	{
		get => _lastName;
		set => SetValue(ref _lastName, value);
	}

    public SharedLoginPopup()
	{
		// Together with OnBackButtonPressed returning true, neither background taps nor the back
		// button dismiss the popup.
		CloseWhenBackgroundIsClicked = false;
		// Set before InitializeComponent so the XAML bindings resolve against FirstName and
		// LastName.
		BindingContext = this;
		InitializeComponent();

	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		FirstNameEntry.Focus();
	}

    protected override bool OnBackButtonPressed()
    {
        return true;
    }

    protected override void OnDisappearing()
    {
        _messenger.Send(new LoginSharedNotification("",""), this);

        base.OnDisappearing();
    }

    private void OnCancelButtonClicked(object sender, EventArgs e)
	{
		CloseMe();	
    }

    private async void OnContinueButtonClicked(object sender, EventArgs e)
    {
        if ( string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(LastName))
        {
            await DisplayMessagePopup(AppStrings.Title_Error, AppStrings.Error_FirstAndLastNameRequired, 
                                      AppStrings.Button_OK);

            return;
        }   

        // Reached only with non-empty names, so a one-letter name such as "A" fails here.
        if (FirstName.Length < 2 || LastName.Length < 2 )
        {
            await DisplayMessagePopup(AppStrings.Title_Error, AppStrings.Error_FirstAndLastRequire2Characters, 
                                      AppStrings.Button_OK);
            return;
        }

        _messenger.Send(new LoginSharedNotification(FirstName, LastName), this);
        CloseMe();
    }

}
