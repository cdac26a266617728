using DORLALIA.Helpers.Constants;

namespace DORLALIA.Helpers.Styles.Base;

/// <summary>
/// Layout values shared by every page; the screen size is read from the device on each use.
/// </summary>
public static class BaseDimensions
{
    public static double ScreenWidth => AppDimensions.ScreenWidth;
    public static double ScreenHeight => AppDimensions.ScreenHeight;
    public static Thickness LogoMargin { get; } = new Thickness(0, 20, 0, 10);
    public static Thickness ZeroMargin { get; } = new Thickness(0);
    public static Thickness ZeroPadding => AppDimensions.ZeroPadding;
}
