/*
 * A selection checkbox for list rows. A two-way bindable IsSelected flag decides which colour
 * IsSelectedColor returns. A Tapped event is forwarded from one single-tap recognizer. That
 * recognizer sits on the named grid only while Tapped has at least one subscriber.
 */
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls
{
  public partial class ListItemSelectedCheckbox : Grid
  {
    public static readonly BindableProperty IsSelectedProperty =
      BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(ListItemSelectedCheckbox), false, BindingMode.TwoWay, propertyChanged: OnIsSelectedChanged);

    /// <summary>
    /// Changes coming through a binding skip the CLR setter, so re-assigning through IsSelected is
    /// what announces IsSelectedColor. SetValue with the unchanged value does not fire this
    /// callback again.
    /// </summary>
    private static void OnIsSelectedChanged(BindableObject bindable, object oldValue, object newValue)
    {
      if (bindable is ListItemSelectedCheckbox checkbox && newValue is bool isSelected)
      {
        checkbox.IsSelected = isSelected;
      }
    }
    public bool IsSelected
    {
      get => (bool)GetValue(IsSelectedProperty);
      set
      {
        SetValue(IsSelectedProperty, value);
        OnPropertyChanged(nameof(IsSelectedColor));
      }
    }

    /// <summary>
    /// For example, IsSelected true yields CheckboxChecked and false yields CheckboxColor. The
    /// value is recomputed on each read.
    /// </summary>
    public Color IsSelectedColor => IsSelected ? AppColors.CheckboxChecked : AppColors.CheckboxColor;

    public delegate void TapHandler(object sender, EventArgs args);

    public event TapHandler Tapped
    {
      add
      {
        // The lock keeps the delegate update and the recognizer attach or detach together.
        lock (_lockThis)
        {
          _tapHandler += value;
          AddTapGesture();
        }
      }

      remove
      {
        lock (_lockThis)
        {
          _tapHandler -= value;
          if (_tapHandler == null)
            RemoveTapGesture();
        }
      }
    } // End event handler

    private object _lockThis = new object();
    private TapGestureRecognizer _recognizer = new TapGestureRecognizer() { NumberOfTapsRequired = 1 };
    private TapHandler _tapHandler = null;
    public ListItemSelectedCheckbox()
    {
      InitializeComponent();

      _recognizer.Tapped += OnTapped;
    }
    private void AddTapGesture()
    {
      // The Contains check stops repeated subscriptions from adding the same recognizer twice.
      if (!thisGrid.GestureRecognizers.Contains(_recognizer))
      {
        thisGrid.GestureRecognizers.Add(_recognizer);
      }
    }
    private void RemoveTapGesture()
    {
      if (thisGrid.GestureRecognizers.Contains(_recognizer))
      {
        thisGrid.GestureRecognizers.Remove(_recognizer);
      }
    }
    private void OnTapped(object sender, EventArgs e)
    {
      if (_tapHandler != null)
      {
        _tapHandler(sender, e);
      }
    }
    private void OnTapped(object sender, TappedEventArgs e)
    {
      if (_tapHandler != null)
      {
        _tapHandler(sender, e);
      }
    }

  } // End of ListItemSelectedCheckbox class
} // End of namespace
