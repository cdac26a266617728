/*
 * A single-tap completion checkbox. Adding a Tapped handler attaches one recognizer to thisGrid,
 * and removing the last handler detaches it, so taps are heard only while someone listens. Each
 * tap is forwarded to the subscribers with its sender and arguments unchanged. IsComplete is a
 * two-way bindable flag, and its setter also raises a change for IsCompleteColor, so the colour
 * follows both code and binding updates.
 */
using CommunityToolkit.Maui.Markup;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.Constants;
using Grid = Microsoft.Maui.Controls.Grid;

namespace DORLALIA.Resources.Controls;
public partial class ListItemCompleteCheckbox : Grid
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
			// The lock keeps the delegate update and the recognizer attach together when handlers
			// are added concurrently. The Contains check in AddTapGesture stops a second
			// subscriber from adding the recognizer twice.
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
				// subscriber is left.
				this._tapHandler -= value;
				if (this._tapHandler == null)
					RemoveTapGesture();
			}
		}
	}

	public ListItemCompleteCheckbox()
	{
		InitializeComponent();
		_recognizer.Tapped += OnTapped;
	}
	void AddTapGesture()
	{
		if (!thisGrid.GestureRecognizers.Contains(_recognizer))
		{
			thisGrid.GestureRecognizers.Add(_recognizer);
		}
	}

	void RemoveTapGesture()
	{
		if (thisGrid.GestureRecognizers.Contains(_recognizer))
		{
			thisGrid.GestureRecognizers.Remove(_recognizer);
		}
	}

	void OnTapped(object sender, EventArgs e)
	{
		if (_tapHandler is not null)
		{
			_tapHandler(sender, e);
		}
	}

	void OnTapped(object sender, TappedEventArgs e)
	{
		if (_tapHandler is not null)
		{
			_tapHandler(sender, e);
		}
	}

	public static readonly BindableProperty IsCompleteProperty = BindableProperty.Create(
			nameof(IsComplete),
			typeof(bool),
			typeof(ListItemCompleteCheckbox),
			false,
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: OnIsCompleteChanged
			);

	private static void OnIsCompleteChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		if (bindable is ListItemCompleteCheckbox item &&
			newValue is bool val)
		{
			// Binding updates arrive here rather than through the setter. Routing them through
			// IsComplete makes them raise the IsCompleteColor notification too. The inner SetValue
			// repeats the current value, so it triggers no further change callback.
			item.IsComplete = val;
		}
	}

	public bool IsComplete
	{
		get => (bool)GetValue(IsCompleteProperty);
		set
		{
			SetValue(IsCompleteProperty, value);
			OnPropertyChanged(nameof(IsCompleteColor));
		}
	}

	public Color IsCompleteColor => IsComplete ? AppColors.CheckboxChecked : AppColors.CheckboxColor;

}
