namespace DORLALIA.Helpers.Constants;

/// <summary>
/// The app's images, by file name under Resources/Images; each read gives a new source.
/// </summary>
public static class AppImages
{
    public static ImageSource AppHamburger => "app_hamburger.png";
    public static ImageSource CallIcon => "call_icon.png";
    public static ImageSource DeleteIcon => "delete_icon.png";
    public static ImageSource EditIcon => "edit_icon.png";
    public static ImageSource Eyeball => "eyeball.png";
    public static ImageSource Eyeslash => "eyeslash.png";
    public static ImageSource FlashOff => "flash_off.png";
    public static ImageSource FlashOn => "flash_on.png";
    public static ImageSource LoginLogo => "login_logo.png";
    public static ImageSource PersonIcon => "person_icon.png";
    public static ImageSource SplashLogo => "splash_logo.png";
    public static ImageSource Upload => "upload.png";
    public static ImageSource UploadDisabled => "upload_disabled.png";
}
