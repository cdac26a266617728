namespace DORLALIA.Helpers.Styles.Base;

/// <summary>
/// A popup's layout: a header and a footer of fixed height across the whole width, the content
/// between them.
/// </summary>
public static class BasePopupDimensions
{
    public static double HeaderHeight { get; } = 50;
    public static double FooterHeight { get; } = 50;

    // Only the widths are proportional (1 is the whole width); the rest are device units.
    public static Rect HeaderBounds => new(0, 0, 1, HeaderHeight);
    public static Rect ContentNoFooterBounds => new(0, HeaderHeight, 1, BaseDimensions.ScreenHeight - HeaderHeight);
    public static Rect FooterBounds => new(0, BaseDimensions.ScreenHeight - FooterHeight, 1, FooterHeight);

    // Every value proportional: centred, 90 % wide and 80 % high.
    public static Rect ContentPanelBounds { get; } = new(0.5, 0.5, 0.9, 0.8);
}
