/*
 * Makes the edit icon tappable only while it has subscribers. Adding a Tapped handler attaches a
 * single-tap recognizer to the layout itself, and removing the last one detaches it. Each tap is
 * passed on to the handlers with its sender and arguments unchanged.
 */
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

public partial class ListItemEditIcon : HorizontalStackLayout
{
	private readonly object _lockThis = new();

	TapGestureRecognizer _recognizer = new TapGestureRecognizer()
	{
		NumberOfTapsRequired = 1,
	};

	public delegate void TapHandler(object sender, EventArgs args);

	private TapHandler? _tapHandler = null;

	public event TapHandler Tapped
	{
		add
		{
			lock (_lockThis)
			{
				this._tapHandler += value;
				AddTapGesture();
			}
		}
		remove
		{
			lock (_lockThis)
			{
				// Only the given handler is removed; the recognizer is detached once no
				// handler remains.
				this._tapHandler -= value;
				if (this._tapHandler == null)
					RemoveTapGesture();
			}
		}
	}

	public ListItemEditIcon()
	{
		InitializeComponent();
		_recognizer.Tapped += OnTapped;
	}

	void AddTapGesture()
	{
		// The check stops repeated subscriptions from adding the same recognizer more than once.
		if (!GestureRecognizers.Contains(_recognizer))
		{
			GestureRecognizers.Add(_recognizer);
		}
	}

	void RemoveTapGesture()
	{
		if (GestureRecognizers.Contains(_recognizer))
		{
			GestureRecognizers.Remove(_recognizer);
		}
	}

	void OnTapped(object sender, EventArgs e)
	{
		if (_tapHandler is not null)
		{
			_tapHandler(sender, e);
		}
	}

}
