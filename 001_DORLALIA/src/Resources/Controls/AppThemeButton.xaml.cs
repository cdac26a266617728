/*
 * Button that applies the shared app theme style after loading its XAML.
 */
using DORLALIA.Helpers.Styles;

namespace DORLALIA.Resources.Controls;

public partial class AppThemeButton : ELLETECButton
{
	public AppThemeButton()
	{
		InitializeComponent();
		// Assigned after InitializeComponent, so it replaces any Style set in XAML.
		this.Style = ELLETECStyles.AppThemeButton;
	}
}
