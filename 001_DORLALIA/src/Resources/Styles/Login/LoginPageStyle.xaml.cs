/*
 * Code-behind that loads this resource dictionary's styles from its paired XAML.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Resources.Localization;

namespace DORLALIA.Resources.Styles.Login;

public partial class LoginPageStyle : ResourceDictionary
{
    public LoginPageStyle()
    {
        InitializeComponent();
    }
}
