/*
 * Gathers the fixed font sizes, margins, paddings, stroke widths and corner shapes used across the
 * UI, plus two screen-size values. Almost all members are get-only properties initialised once, so
 * each RoundRectangle shape is a single shared instance returned on every access. ScreenWidth and
 * ScreenHeight instead query the display on every read.
 */
using Microsoft.Maui.Controls.Shapes;

namespace DORLALIA.Helpers.Constants
{
    public static class AppDimensions
    {
        public static double LabelFontSize { get; } = 16;
        public static double EntryFontSize { get; } = 18;
        public static double LargeFontSize { get; } = 20;
        public static double ListItemTextFontSize { get; } = 16;

        /// <summary>
        /// Thickness(5, 0) gives 5 units on the left and right and none on the top and bottom.
        /// </summary>
        public static Thickness SearchBarWrapperPadding { get; } = new Thickness(5, 0);

        /// <summary>
        /// Screen size in device-independent units.
        /// </summary>
        public static double ScreenWidth => DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
        /// <summary>
        /// Divides the physical pixel height by the display density; for example, 2340 pixels at
        /// density 3 gives 780 units. Like ScreenWidth, it reads the display info afresh on each
        /// access rather than caching a value from startup.
        /// </summary>
        public static double ScreenHeight => DeviceDisplay.Current.MainDisplayInfo.Height / DeviceDisplay.Current.MainDisplayInfo.Density;

        public static Thickness ZeroPadding { get; } = new Thickness(0);

        public static double SmallFontSize { get; } = 12;
        public static double DefaultFontSize { get; } = 14;
        public static double OptionButtonFontSize { get; } = 14;
        public static double PageTitleFontSize { get; } = 24;
        public static double PopupTitleFontSize { get; } = 20;
        public static double LoginLogoSize { get; } = 200;
        public static double NavBarFontSize { get; } = 16;
        public static double IconButtonImageDefaultSize { get; } = 24;

        public static Thickness DefaultBorderMargin { get; } = new Thickness(5);
        public static Thickness DefaultBorderPadding { get; } = new Thickness(10);
        public static double DefaultBorderStrokeThickness { get; } = 1;
        /// <summary>
        /// One shape object, created once when the class is initialised, is shared by every border
        /// that uses this value.
        /// </summary>
        public static RoundRectangle DefaultBorderStrokeShape { get; } = new RoundRectangle { CornerRadius = 10 };

        public static Thickness PopupBorderMargin { get; } = new Thickness(20);
        public static Thickness PopupBorderPadding { get; } = new Thickness(20);
        public static double PopupBorderStrokeThickness { get; } = 2;
        public static RoundRectangle PopupBorderStrokeShape { get; } = new RoundRectangle { CornerRadius = 10 };

        public static double ListGroupHeaderFontSize { get; } = 16;
        public static double ListGroupHeaderAddIconSize { get; } = 24;
        public static double ListGroupHeaderArrowSize { get; } = 24;
        public static double ListGroupHeaderEditIconSize { get; } = 24;
        /// <summary>
        /// The order is left, top, right, bottom, so left, top and right get 5 units and the bottom
        /// gets none.
        /// </summary>
        public static Thickness ListGroupHeaderMargin { get; } = new Thickness(5, 5, 5, 0);
        public static Thickness ListGroupHeaderPadding { get; } = new Thickness(10, 5);
        public static double ListGroupHeaderStrokeThickness { get; } = 1;
        public static RoundRectangle ListGroupHeaderStrokeShape { get; } = new RoundRectangle { CornerRadius = 5 };

        public static double ListItemAvatarSize { get; } = 40;
        public static double ListItemAvatarBorder { get; } = 0;
        /// <summary>
        /// This is half of ListItemAvatarSize (40), so a 40 by 40 avatar is rounded into a full
        /// circle.
        /// </summary>
        public static CornerRadius ListItemAvatarCornerRadius { get; } = new CornerRadius(20);
        public static Thickness ListItemAvatarPadding { get; } = new Thickness(0);
        public static double ListItemDeleteIconSize { get; } = 24;
        /// <summary>
        /// Only the right side gets 10 units, spacing the icon from the row's end; the edit and
        /// swipe icon margins use the same values.
        /// </summary>
        public static Thickness ListItemDeleteIconMargin { get; } = new Thickness(0, 0, 10, 0);
        public static double ListItemEditIconSize { get; } = 24;
        public static double ListItemEditIconWrapperSize { get; } = 40;
        public static double ListItemSelectedBulletSize { get; } = 20;
        /// <summary>
        /// A radius of 10 is half of the 20-unit bullet size, which makes the bullet round.
        /// </summary>
        public static CornerRadius ListItemSelectedBulletStrokeShape { get; } = new CornerRadius(10);
        public static double ListInfoIconSize { get; } = 24;
        public static double ListPickerArrowSize { get; } = 16;
        public static Thickness ListItemEditIconMargin { get; } = new Thickness(0, 0, 10, 0);
        public static double ListItemSwipeIconSize { get; } = 24;
        public static Thickness ListItemSwipeIconMargin { get; } = new Thickness(0, 0, 10, 0);
    }
}
