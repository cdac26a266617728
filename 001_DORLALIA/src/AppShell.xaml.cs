/*
 * Builds the shell from its XAML, then registers four page types under route names for navigation
 * by name.
 */
using DORLALIA.Views.Entry;
using DORLALIA.Views.Login;
using DORLALIA.Views.Person;

namespace DORLALIA;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();

        RegisterDetailPages();
    }

    private void RegisterDetailPages()
    {
        // Two keys are literal strings and two are type names; navigation must use these exact
        // keys.
        Routing.RegisterRoute("ManualEntry", typeof(ManualEntryPage));
        Routing.RegisterRoute(nameof(ScannerPage), typeof(ScannerPage));
        Routing.RegisterRoute("PersonSearch", typeof(PersonSearchListView));
        Routing.RegisterRoute(nameof(LoginPage), typeof(LoginPage));
    }
}
