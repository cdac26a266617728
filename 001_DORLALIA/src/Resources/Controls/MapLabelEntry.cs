/*
 * An Entry for map labels with a plain keyboard, top-left alignment, a translucent white
 * background and no visible placeholder. It shows the soft keyboard when focused and hides it when
 * focus is lost.
 */
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;
public class MapLabelEntry : Entry
{
  public MapLabelEntry()
  {
    Keyboard = Keyboard.Plain;
    HorizontalOptions = LayoutOptions.Start;
    VerticalOptions = LayoutOptions.Start;
    BackgroundColor = Color.FromArgb("#33FFFFFF");
    Placeholder = "";
    PlaceholderColor = Colors.Transparent;
    
    Focused += OnFocused;
    Unfocused += OnUnfocused; 
    TextChanged += OnTextChanged;
  }
  
  private void OnTextChanged(object? sender, TextChangedEventArgs e)
  {
  }
  
  protected async void OnFocused(object sender, EventArgs args)
  {
    // Show the keyboard when this entry gets focus
    await this.ShowSoftInputAsync(CancellationToken.None);
    
  }

  /// <summary>
  /// Pairs with OnFocused so the keyboard does not stay open after editing.
  /// </summary>
  protected async void OnUnfocused(object sender, EventArgs args)
  {
    await this.HideSoftInputAsync(CancellationToken.None);
  }
}
