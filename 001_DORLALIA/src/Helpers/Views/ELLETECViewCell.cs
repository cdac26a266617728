/*
 * Adds a bindable SelectedBackgroundColor to a view cell, defaulting to white and binding one way;
 * the CLR property reads and writes through the bindable store.
 */
namespace DORLALIA.Helpers.Views;

public class ELLETECViewCell : ViewCell
{
  public static readonly BindableProperty SelectedBackgroundColorProperty =
    BindableProperty.Create(
      nameof(SelectedBackgroundColor),
      typeof(Color),
      typeof(ELLETECViewCell),
      Colors.White,
      BindingMode.OneWay);

  public Color SelectedBackgroundColor
  {
    get => (Color)GetValue(SelectedBackgroundColorProperty);
    set => SetValue(SelectedBackgroundColorProperty, value);
  }
}
