/*
 * Converts between device-independent and platform pixels and supplies default label font
 * settings.
 */
namespace DORLALIA.Services.Common;

public interface INativeResourceProvider
{
    double ToPlatformPixels(double dip);
    double FromPlatformPixels(double px);
    double GetDefaultLabelFontSize();
    string GetDefaultLabelFontFamilyName();
}
