/*
 * A single-tap selection bullet. The first Tapped subscriber attaches a recognizer to thisBorder,
 * removing the last one detaches it, and taps are forwarded to the subscribers unchanged.
 * IsSelected is a two-way bindable flag whose setter also raises a change for IsSelectedColor.
 * That colour is AppColors.ListItemSelectedBulletBackground while selected and transparent
 * otherwise.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using DORLALIA.Helpers.Constants;
using Border = Microsoft.Maui.Controls.Border;
namespace DORLALIA.Resources.Controls;
public partial class ListItemSelectedBullet : Border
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
			// The delegate and the recognizer list are updated under one lock so they stay in step
			// when handlers are added or removed concurrently.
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
				// Only the handler passed in is removed; the recognizer is detached once no
				// subscriber is left.
				this._tapHandler -= value;
				if (this._tapHandler == null)
					RemoveTapGesture();
			}
		}
	}

	public ListItemSelectedBullet()
	{
		InitializeComponent();
		_recognizer.Tapped += OnTapped;
	}
	void AddTapGesture()
	{
		if (!thisBorder.GestureRecognizers.Contains(_recognizer))
		{
			thisBorder.GestureRecognizers.Add(_recognizer);
		}
	}

	void RemoveTapGesture()
	{
		if (thisBorder.GestureRecognizers.Contains(_recognizer))
		{
			thisBorder.GestureRecognizers.Remove(_recognizer);
		}
	}

	void OnTapped(object sender, EventArgs e)
	{
		if (_tapHandler is not null)
		{
			_tapHandler(sender, e);
		}
	}

	public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
			nameof(IsSelected),
			typeof(bool),
			typeof(ListItemSelectedBullet),
			false,
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: OnIsSelectedChanged
			);

	private static void OnIsSelectedChanged(BindableObject bindable, object? oldValue, object? newValue)
	{
		if (bindable is ListItemSelectedBullet item &&
			newValue is bool val)
		{
			// Calling the setter means bound updates also announce IsSelectedColor. The inner
			// SetValue repeats the current value, so it causes no further change callback.
			item.IsSelected = val;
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

	public Color IsSelectedColor => IsSelected ? AppColors.ListItemSelectedBulletBackground : Colors.Transparent;

}
