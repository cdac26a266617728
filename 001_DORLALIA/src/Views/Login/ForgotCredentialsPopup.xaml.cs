/*
 * Collects an email and client code, checks them through a view model, and on continue shows a
 * wait indicator while it requests the credentials, then confirms and closes or shows the returned
 * error. Finishing the email entry moves focus to the client code, and finishing that one submits
 * straight away.
 */
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Login;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Login;

public partial class ForgotCredentialsPopup : ELLETECPopupPage
{
	private ForgotCredentialsPopupViewModel _viewModel;

	public ForgotCredentialsPopup(string email, string clientCode)
	{
		_viewModel = new ForgotCredentialsPopupViewModel(email, clientCode);
		InitializeComponent();
		BindingContext = _viewModel;
	}

	private void OnEmailCompleted(object sender, EventArgs e)
	{
		_viewModel.Validate();
		ClientCodeEntry.Focus();
	}

	private void OnClientCodeCompleted(object sender, EventArgs e)
	{
		_viewModel.Validate();
		OnContinueClicked(sender, e);
	}

	private async void OnContinueClicked(object sender, EventArgs e)
	{
		// When the data is invalid, the click does nothing and shows no message.
		if (_viewModel.IsValidData)
		{
			// Yep, goodto go!
			await ShowPleaseWait("ForgotCredentialsPopup", "OnContinueClicked");
			// Not awaited; SubmitRequest hides the wait indicator itself once the request returns.
			SubmitRequest();
		}
	}

	private void OnCancelClicked(object sender, EventArgs e)
	{
		CloseMe();
	}

	private async void SubmitRequest()
	{
		string msg = await _viewModel.RetrieveAsync();

		await HidePleaseWait("ForgotCredentialsPopup");

		// The view model signals success by returning AppStrings.OK; any other string is shown as
		// the error text and the popup stays open.
		if (msg == AppStrings.OK)
		{
			await DisplayMessagePopup(AppStrings.AppName, AppStrings.Message_CredentialsEmailed, AppStrings.Button_OK);
			CloseMe();
		}
		else
		{
			await DisplayMessagePopup(AppStrings.Title_Error, msg, AppStrings.Button_OK);
		}
	}
}
