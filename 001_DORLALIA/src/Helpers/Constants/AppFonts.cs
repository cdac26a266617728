namespace DORLALIA.Helpers.Constants;

/// <summary>
/// Font families by the aliases MauiProgram registers.
/// </summary>
public static class AppFonts
{
    public const string PageTitle = "OpenSansSemibold";
    public const string PopupTitle = "OpenSansSemibold";
    public const string ListItemText = "OpenSansRegular";
    public const string ErrorFont = "OpenSansRegular";
}
