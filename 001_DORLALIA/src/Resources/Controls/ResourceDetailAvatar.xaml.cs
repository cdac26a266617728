/*
 * Shows an avatar that takes taps only while at least one Tapped handler is attached. Adding a
 * handler attaches one shared single-tap recognizer, and removing the last handler detaches it.
 * Both changes happen under a lock, so the handler list and the gesture list change together. The
 * constructor routes the recognizer's tap into OnTapped, which forwards its sender and args to all
 * attached handlers.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Controls;


namespace DORLALIA.Resources.Controls;

public partial class ResourceDetailAvatar : AvatarView
{
    readonly object _lockThis = new object();
    TapGestureRecognizer _tapRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };

    public delegate void TapHandler(object sender, TappedEventArgs args);

    TapHandler _tapHandler = null;
    /// <summary>
    /// Add a handler called upon each change
    /// </summary>
    public event TapHandler Tapped
    {
        add
        {
            lock (_lockThis)
            {
                _tapHandler += value;
                // The Contains check stops a second subscriber from adding the same recognizer
                // twice.
                if (!GestureRecognizers.Contains(_tapRecognizer))
                {
                    GestureRecognizers.Add(_tapRecognizer);
                }
            }
        }
        remove
        {
            lock (_lockThis)
            {
                _tapHandler -= value;
                // The recognizer is removed only once no handlers remain.
                if (_tapHandler == null && GestureRecognizers.Contains(_tapRecognizer))
                {
                    GestureRecognizers.Remove(_tapRecognizer);
                }
            }
        }
    }


    public ResourceDetailAvatar()
    {
        InitializeComponent();

        _tapRecognizer.Tapped += OnTapped;
    }

    public ResourceDetailAvatar(ImageSource picSource, Color statusColor, TapHandler tappedAction) : this()
    {
        ImageSource = picSource;
        BorderColor = statusColor;
        Tapped += tappedAction;
    }

    private void OnTapped(object sender, TappedEventArgs e)
    {
        // Call associated handlers
        if (_tapHandler != null)
        {
            _tapHandler(sender, e);
        }
    }





}
