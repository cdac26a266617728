/*
 * Supplies the app's palette as static Color members of two kinds that behave differently. Members
 * written with => choose their value each time they are read, so they follow the theme that
 * RuntimeDeviceInfo.AppDevice or App reports at that moment. Members with an initializer are
 * computed once, in textual order, when the type is initialized. Many of them copy other members,
 * so their theme choice and copied values stay fixed unless code assigns them through their
 * setters. All derived members chain back to a small set of named colors such as AppThemeColor,
 * AppBackground and the gray scale.
 */
namespace DORLALIA.Helpers.Constants;

/// <summary>
/// Never instantiated: every caller shares the same static values, so assigning any settable member
/// changes it for the whole app, including pages already built that read it again.
/// </summary>
public static class AppColors
{
    //
    // Shortcut colors
    //
    public static Color LightGrayBackground => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Color.FromArgb("#3E3E3E") : Color.FromArgb("#e0e0e0");
    public static Color DarkerGray => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Color.FromArgb("#535353") : Color.FromArgb("#535353");
    /// <summary>
    /// Like the other =&gt; members in this group, it checks IsDarkTheme again on every read. In
    /// dark theme it gives a near-white text color; otherwise it gives the same gray that
    /// DarkerGray returns.
    /// </summary>
    public static Color DarkerGrayText => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Color.FromArgb("#E9E9E9") : Color.FromArgb("#535353");
    public static Color LightBlueHeader => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Color.FromArgb("#71767B") : Color.FromArgb("#dce4ec");

    /// <summary>
    /// These aliases go through their getter on each read, so they stay in step with AppThemeColor.
    /// That property has no setter, so in practice they are constant.
    /// </summary>
    public static Color IosSwitchBackgroundColor => AppThemeColor;

    // Splash background color.
    public static Color SplashBackground => AppThemeColor;

    // The status bar background color.
    public static Color AndroidStatusBar => AppBackground;

    // The item scanner camera background color;
    public static Color ScannerBackground => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? DarkGray : DarkGray;

    // The item scanner camera outline rectangle color.
    public static Color ScannerOutline => NearWhite;

    /// <summary>
    /// Takes theme and platform from App rather than from RuntimeDeviceInfo.AppDevice. In dark
    /// theme it returns white on iOS and black on other platforms. In light theme it returns
    /// DarkGray whatever the platform.
    /// </summary>
    public static Color AppEntryText
    {
        get
        {
            if (App.IsDarkTheme)
            {
                if (App.IsiOSDevice) return Colors.White;
                else return Colors.Black;
            }
            else return DarkGray;
        }
    }

    // Entry placeholder color.
    public static Color Placeholder => Color.FromArgb("#c0c0c0");

    // Login userName field color.
    public static Color LoginPageText => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Colors.White : AppThemeColor;

    // Default button color.
    public static Color DefaultButtonColor => AppThemeColor;

    // Secondary button color.
    public static Color SecondaryButtonColor => Colors.LightGray;

    // Text color on secondary button.
    public static Color SecondaryButtonText => Colors.Black;

    // Navigation bar background color.
    public static Color NavBarBackground => AppThemeColor;

    // Navigation bar text color.
    public static Color NavBarText => Colors.White;

    // List item title color.
    public static Color ListItemTitle => AppText;

    // ActivityIndicator color.
    public static Color ActivityIndicator => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearWhite : NearBlack;

    // PleaseWaitView background color.
    public static Color PleaseWaitBackground => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearBlack : NearWhite;

    // PleaseWaitView frame border color.
    public static Color PleaseWaitBorder => AppThemeButtonBorder;

    // PleaseWaitView frame ActivityIndicator color.
    public static Color PleaseWaitIndicator => ActivityIndicator;

    // PleaseWaitView frame ActivityIndicator text color.
    public static Color PleaseWaitText => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Colors.White : Colors.Black;

    // ProgressBar color.
    public static Color ProgressBar => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    // List with pull to refresh feature refresh indicator color.
    public static Color RefreshIndicator => RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearBlack : NearWhite;

    // ToastPage background color.
    public static Color ToastBackground => App.IsDarkTheme ? LightGray : PopupBackground;

    // ToastPage frame border color.
    public static Color ToastBorder => AppThemeButtonBorder;

    // ToastErrorPage background color.
    public static Color ToastErrorBackground => App.IsDarkTheme ? LightGray : NearWhite;

    // ToastErrorPage frame border color.
    public static Color ToastErrorBorder => Colors.Red;

    //
    // Named colors.
    //
    public static Color DimBackground { get; } = Color.FromArgb("#00000050");
    /// <summary>
    /// Base named colors, read-only and set once. Initializers further down copy these, so they
    /// must stay declared above any initializer that reads them.
    /// </summary>
    public static Color NearBlack { get; } = Color.FromArgb("#202020");
    public static Color NearWhite { get; } = Color.FromArgb("#e4e4e4");
    public static Color LightGray { get; } = Color.FromArgb("#e0e0e0");
    public static Color MediumGray { get; } = Color.FromArgb("#a0a0a0");
    public static Color Gray { get; } = Color.FromArgb("#808080");
    public static Color DarkGray { get; } = Color.FromArgb("#636363");
    public static Color PureWhite { get; } = Colors.White;

    // Main app theme color.
    public static Color AppThemeColor { get; } = Color.FromArgb("#027751");
    public static Color AppAccentColor { get; } = Color.FromArgb("#0BC5E6");
    public static Color AppBackground { get; } = Color.FromArgb("#E3F1ED");
    public static Color Separator { get; } = Color.FromArgb("#E0E0E0");

    /// <summary>
    /// From here on the members have setters and run their initializers once, when the type is
    /// initialized. Their IsDarkTheme ternaries are evaluated only then, so a theme change while
    /// running does not reach them unless each is reassigned.
    /// </summary>
    public static Color AppThemeButtonBackground { get; set; } = AppThemeColor;
    public static Color AppThemeButtonBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme == true ? Color.FromArgb("#D8D8D8") : Color.FromArgb("#6C7177");
    public static Color AppThemeButtonText { get; set; } = Colors.White;
    public static Color AppThemeButtonBackgroundDisabled { get; set; } = Colors.DarkRed;
    public static Color AppThemeButtonTextDisabled { get; set; } = MediumGray;

    /// <summary>
    /// The value AppText holds at initialization is copied into ButtonText, PopupTitleText, the
    /// three list group header members, LabeledSwitchToggled, EntryText and BottomDrawerTitle.
    /// Assigning AppText later leaves those copies as they were; only the =&gt; member
    /// ListItemTitle follows the new value.
    /// </summary>
    public static Color AppText { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Colors.White : Colors.Black;
    /// <summary>
    /// Copied at initialization into ListGroupHeaderBackground and ListItemReorderBackground, so
    /// later assignments here do not reach them.
    /// </summary>
    public static Color AppFocusBackground { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? DarkGray : LightGray;
    public static Color ScannerNavigation { get; } = Colors.Red;
    public static Color ScannerText { get; } = Colors.White;
    public static Color ScannerToolbarItemSelected { get; } = Colors.Gold;
    public static Color ScannerUnderline { get; } = Colors.White;
    public static Color ScannerMidPageLineRed { get; } = Color.FromRgba(255, 0, 0, 0.75);
    public static Color ScannerMidPageLineGreen { get; } = Color.FromArgb("#00b200");
    public static Color ScannerTopAndBottomTransparentDecoration = Color.FromRgba(153, 153, 153, 0.6);

    public static Color ReportInSuccess = Color.FromArgb("#e3efe1");
    public static Color ReportOutSuccess = Color.FromArgb("#ff8080");

    public static Color ErrorText { get; set; } = Colors.Red;

    /// <summary>
    /// Built from three channel values on the 0 to 255 scale rather than from a hex string.
    /// EntryUnderline copies it when the type is initialized.
    /// </summary>
    public static Color BottomBorderColor { get; } = new Color(176, 176, 176);

    // Default BoxView.
    public static Color DefaultBorderStroke { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    // Default Frame.
    public static Color DefaultFrameBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    // Default Button.
    public static Color DefaultButtonText { get; } = Colors.White;
    public static Color DefaultButtonDisabledText { get; } = Color.FromArgb("#808080");

    // Button with Style="{StaticResource ThemeButton}"
    public static Color ButtonBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? DarkGray : LightGray;
    public static Color ButtonBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    /// <summary>
    /// Holds the value AppText had at initialization; setting AppText afterwards does not restyle
    /// buttons that read this.
    /// </summary>
    public static Color ButtonText { get; set; } = AppText;
    public static Color ButtonTextDisabled { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? MediumGray : Gray;

    // Button with Style="{StaticResource DualButton.Selected}"
    public static Color DualButtonSelectedBackground { get; set; } = NavBarBackground;
    /// <summary>
    /// Reads the =&gt; members NavBarBackground and NavBarText only once. These therefore keep
    /// AppThemeColor and white even if the getters' sources change.
    /// </summary>
    public static Color DualButtonSelectedText { get; set; } = NavBarText;

    // USED BY TOAST etc POPUPS
    public static Color PopupBackground { get; set; } = AppBackground;
    public static Color PopupBlanket { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Color.FromArgb("#7f000000") : Color.FromArgb("#7f000000");
    public static Color PopupBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearWhite : NearBlack;
    public static Color PopupTitleText { get; set; } = AppText;

    public static Color ListViewBackground { get; set; } = AppBackground;
    public static Color ListViewSeparator { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    public static Color ListGroupHeaderBackground { get; set; } = AppFocusBackground;
    public static Color ListGroupHeaderText { get; set; } = AppText;
    public static Color ListGroupHeaderBorder { get; set; } = AppText;
    public static Color ListGroupHeaderArrow { get; set; } = AppText;

    /// <summary>
    /// Copies ListViewBackground, which in turn copied AppBackground. Textual order makes both
    /// available when this runs. Moving this line above ListViewBackground would leave it null,
    /// because Color is a reference type and unset statics default to null.
    /// </summary>
    public static Color ListItemBackground { get; set; } = ListViewBackground;
    public static Color ListItemReorderBackground { get; set; } = AppFocusBackground;
    public static Color ListItemSelectedBulletBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Colors.Magenta : AppThemeColor;
    public static Color ListItemSelectedBulletBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearWhite : NearBlack;
    public static Color ListItemSwipeToDeleteBackground { get; set; } = AppThemeColor;
    public static Color ListItemSwipeToUnassignBackground { get; set; } = Colors.Orange;
    public static Color ListItemText { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    public static Color LabelText { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    public static Color LabelTextDim { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Gray : MediumGray;
    public static Color LabeledSwitchToggled { get; set; } = AppText;
    public static Color LabeledSwitchUntoggled { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;

    public static Color HeaderFooterBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearBlack : LightGray;

    public static Color EntryCaption { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    public static Color EntryText { get; set; } = AppText;
    public static Color EntryBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearBlack : LightGray;
    public static Color EntryUnderline { get; set; } = BottomBorderColor;
    public static Color RequiredEntryAsterisk { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Colors.Crimson : Colors.Red;

    public static Color SearchBarBackground { get; set; } = EntryBackground;
    /// <summary>
    /// iOS gets a transparent wrapper; other platforms get the search bar's own background. That
    /// background was copied from EntryBackground, so it is NearBlack in dark theme and LightGray
    /// in light.
    /// </summary>
    public static Color SearchBarWrapperBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsiOSDevice ? Colors.Transparent : SearchBarBackground;
    public static Color SearchBarCancelButton { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    /// <summary>
    /// Reaches AppText through EntryText, a two-step copy that is fixed at initialization.
    /// </summary>
    public static Color SearchBarText { get; set; } = EntryText;
    public static Color SearchCardBody { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? DarkGray : Colors.White;
    public static Color SearchCardText { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? Colors.White : DarkGray;

    // BottomDrawer properties.
    public static Color BottomDrawerBackground { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? NearBlack : NearWhite;
    public static Color BottomDrawerBorder { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    public static Color BottomDrawerSlider { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? LightGray : DarkGray;
    public static Color BottomDrawerTitle { get; set; } = RuntimeDeviceInfo.AppDevice.IsDarkTheme ? AppText : AppText;

    // NavBarTab properties.
    public static Color NavBarTabBackground { get; set; } = NavBarBackground;
    public static Color NavBarTabSelectedBackground { get; set; } = Color.FromArgb("#AD2225");
    /// <summary>
    /// Copies NavBarTabSelectedBackground once, so reassigning the selected background later leaves
    /// the border at its first value.
    /// </summary>
    public static Color NavBarTabSelectedBorder { get; set; } = NavBarTabSelectedBackground;
    public static Color NavBarTabBorder { get; set; } = NavBarText;
    public static Color NavBarTabText { get; set; } = NavBarText;
    public static Color NavBarTabSelectedText { get; set; } = NavBarText;

    // List
    public static Color CheckboxColor { get; set; } = ListItemText;
    public static Color CheckAuto { get; set; } = Colors.Blue;
    public static Color CheckIn { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Color.FromArgb("#4CFF00") : Color.FromArgb("#49A449");
    public static Color CheckOut { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Color.FromArgb("#FF0066") : Colors.Red;
    /// <summary>
    /// Takes whichever CheckIn value the theme picked at initialization, so checked boxes match the
    /// check-in color as it was set then, not as it may be set later.
    /// </summary>
    public static Color CheckboxChecked { get; set; } = CheckIn;

    public static Color CheckInOutButtonText { get; set; } = Colors.White;
    /// <summary>
    /// Shares its hex value with ReportInSuccess and CheckedInBackground. CheckOutSuccess likewise
    /// shares its value with ReportOutSuccess. Because each is a separate member, reassigning one
    /// leaves the others unchanged.
    /// </summary>
    public static Color CheckInSuccess { get; set; } = Color.FromArgb("#e3efe1");
    public static Color CheckOutSuccess { get; set; } = Color.FromArgb("#ff8080");
    /// <summary>
    /// Has the same value as CheckedOutForeground, just as CheckedInBadgeBackground matches
    /// CheckedInForeground. Keep each pair in step when changing one side.
    /// </summary>
    public static Color CheckedOutBadgeBackground { get; set; } = Color.FromArgb("#ec5d57");
    public static Color CheckedInBadgeBackground { get; set; } = Color.FromArgb("#66c567");
    public static Color CheckedOutBackground { get; set; } = Color.FromArgb("#fad2d2");
    public static Color CheckedInBackground { get; set; } = Color.FromArgb("#e3efe1");
    public static Color NoResourceScannedBackground { get; set; } = Color.FromArgb("#888888");
    public static Color CheckedInForeground { get; set; } = Color.FromArgb("#66c567");
    public static Color CheckedOutForeground { get; set; } = Color.FromArgb("#ec5d57");

    /// <summary>
    /// Uses named platform colors, lighter in dark theme. Like the other initialized members, the
    /// choice is made once and kept for the life of the process unless the property is set again.
    /// </summary>
    public static Color CheckedInStatusText { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Colors.LightGreen : Colors.Green;
    public static Color CheckedOutStatusText { get; set; } = (RuntimeDeviceInfo.AppDevice.IsDarkTheme) ? Colors.OrangeRed : Colors.Red;
}
