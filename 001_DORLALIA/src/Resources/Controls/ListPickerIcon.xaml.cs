/*
 * A row of picker content that exposes a Tapped event carrying TappedEventArgs. Subscribing
 * attaches one shared single-tap recognizer to the named layout. Removing the last subscriber
 * detaches it, and each recognized tap is relayed to every current subscriber.
 */
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls
{
  public partial class ListPickerIcon : HorizontalStackLayout
  {
    public delegate void TapHandler(object sender, TappedEventArgs args);

    public event TapHandler Tapped
    {
      add
      {
        lock (_lockThis)
        {
          // Each subscription extends the multicast delegate, while AddTapGesture attaches the
          // recognizer only on the first.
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
    public ListPickerIcon()
    {
      InitializeComponent();

      // The recognizer's handler is wired once here and stays wired whether or not the recognizer
      // is attached.
      _recognizer.Tapped += OnTapped;
    }
    private void AddTapGesture()
    {
      if (!thisLayout.GestureRecognizers.Contains(_recognizer))
      {
        thisLayout.GestureRecognizers.Add(_recognizer);
      }
    }
    private void RemoveTapGesture()
    {
      if (thisLayout.GestureRecognizers.Contains(_recognizer))
      {
        thisLayout.GestureRecognizers.Remove(_recognizer);
      }
    }

    private void OnTapped(object sender, TappedEventArgs e)
    {
      // The delegate is null once every subscriber has left.
      if (_tapHandler != null)
      {
        _tapHandler(sender, e);
      }
    }
  } // End ListPickerIcon class
} // End of namespace
