/*
 * Names the app's image files for the pages, turning each file name into an ImageSource through
 * MAUI's implicit conversion from string, which makes a file image source that the platform looks
 * up in the app package by that name.
 */
namespace DORLALIA.Helpers.Constants;

/// <summary>
/// The app's images, by file name under Resources/Images; each read gives a new source.
/// </summary>
public static class AppImages
{
    /// <summary>
    /// The conversion only records the file name, so a renamed or missing file is not caught here
    /// and just shows no image. Because each getter converts again, two reads of one property are
    /// never the same object.
    /// </summary>
    public static ImageSource AppHamburger => "app_hamburger.png";
    public static ImageSource CallIcon => "call_icon.png";
    public static ImageSource Delete => "delete.png";
    public static ImageSource DeleteIcon => "delete_icon.png";
    public static ImageSource EditIcon => "edit_icon.png";
    public static ImageSource Eyeball => "eyeball.png";
    public static ImageSource Eyeslash => "eyeslash.png";
    public static ImageSource FlashOff => "flash_off.png";
    public static ImageSource FlashOn => "flash_on.png";
    public static ImageSource InfoIcon => "info_icon.png";
    public static ImageSource ListGroupHeaderAddIcon => "list_group_header_add_icon.png";
    public static ImageSource ListGroupHeaderArrow => "list_group_header_arrow.png";
    /// <summary>
    /// Three header arrows: a plain one and one for each of the collapsed and expanded states.
    /// Which one a header shows is decided where it is used.
    /// </summary>
    public static ImageSource ListGroupHeaderArrowCollapsed => "list_group_header_arrow_collapsed.png";
    public static ImageSource ListGroupHeaderArrowExpanded => "list_group_header_arrow_expanded.png";
    public static ImageSource ListGroupHeaderEditIcon => "list_group_header_edit_icon.png";
    /// <summary>
    /// The checked and unchecked states are separate files. Both names must keep matching files
    /// under Resources/Images.
    /// </summary>
    public static ImageSource ListItemCompleteChecked => "list_item_complete_checked.png";
    public static ImageSource ListItemCompleteUnChecked => "list_item_complete_unchecked.png";
    public static ImageSource ListPickerArrow => "list_picker_arrow.png";
    public static ImageSource LoginLogo => "login_logo.png";
    public static ImageSource PersonIcon => "person_icon.png";
    public static ImageSource Save => "save.png";
    public static ImageSource SplashLogo => "splash_logo.png";
    public static ImageSource Undo => "undo.png";
    public static ImageSource Upload => "upload.png";
    public static ImageSource UploadDisabled => "upload_disabled.png";
}
