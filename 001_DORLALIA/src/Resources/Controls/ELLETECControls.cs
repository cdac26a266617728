using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

/// <summary>
/// The app's own label, button and entry, so pages style them apart from the built-in controls.
/// </summary>
public class ELLETECLabel : Label
{
}

public class ELLETECButton : Button
{
}

public class ELLETECSwitch : Switch
{
}

/// <summary>
/// The caption above an entry.
/// </summary>
public class EntryCaption : Label
{
    public EntryCaption()
    {
        TextColor = AppColors.EntryCaption;
    }
}

public class ELLETECEntry : Entry
{
    /// <summary>
    /// Turns off spell checking and text prediction, for codes and addresses.
    /// </summary>
    public static readonly BindableProperty DisableAutocorrectionProperty =
        BindableProperty.Create(nameof(DisableAutocorrection), typeof(bool), typeof(ELLETECEntry), false,
            propertyChanged: (b, o, n) =>
            {
                var entry = (ELLETECEntry)b;
                entry.IsSpellCheckEnabled = !(bool)n;
                entry.IsTextPredictionEnabled = !(bool)n;
            });

    public bool DisableAutocorrection
    {
        get => (bool)GetValue(DisableAutocorrectionProperty);
        set => SetValue(DisableAutocorrectionProperty, value);
    }
}

/// <summary>
/// A thin line between list rows.
/// </summary>
public class HorizontalSeparator : BoxView
{
    public HorizontalSeparator()
    {
        HeightRequest = 1.25;
        HorizontalOptions = LayoutOptions.Fill;
        Color = AppColors.Separator;
    }
}
