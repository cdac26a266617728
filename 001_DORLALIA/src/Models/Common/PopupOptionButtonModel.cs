/*
 * Describes one popup choice: the option it yields, its caption, and an optional icon and colours,
 * where null means none was given. The constructor overwrites every initializer.
 * PopupTextBoxResult pairs the entered text with the user's SaveDataResponse choice.
 */
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Models.Common;

public class PopupOptionButtonModel
{
  public PopupOption Option { get; set; } = PopupOption.None;
  public string Caption { get; set; } = string.Empty;
  public ImageSource Icon { get; set; } = null;
  public Color BackgroundColor { get; set; } = null;
  public Color TextColor { get; set; } = null;
  public Color BorderColor { get; set; } = null;

  public PopupOptionButtonModel(PopupOption option, string caption, ImageSource icon = null, Color backgroundColor = null, Color textColor = null, Color borderColor = null)
  {
    Option = option;
    Caption = caption;
    Icon = icon;
    BackgroundColor = backgroundColor;
    TextColor = textColor;
    BorderColor = borderColor;
  }
}

public class PopupTextBoxResult
{
  public string Text { get; set; }
  public SaveDataResponse UserSelectionResult { get; set; }
}
