/*
 * A forgot-credentials page whose constructor only loads its compiled XAML layout on top of
 * BaseContentPage.
 */
using DORLALIA.Helpers.Styles;
using DORLALIA.ViewModels;
using DORLALIA.ViewModels.Login;
using DORLALIA.Views.Base;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace DORLALIA.Views.Login
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ForgotCredentialsPage : BaseContentPage
	{
		public ForgotCredentialsPage (string email, string clientCode)
		{
			InitializeComponent ();
		}
	}
}
