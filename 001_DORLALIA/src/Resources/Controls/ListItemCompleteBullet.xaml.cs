/*
 * Shows a bullet whose image and colour follow the IsComplete flag, and raises a Tapped event.
 * IsComplete is a two-way bindable property, and its change callback goes through the setter so
 * that the derived BulletImage and IsCompleteColor send change notifications. Taps follow the
 * other list controls: a single-tap recognizer sits on thisBorder only while a handler is
 * subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

public partial class ListItemCompleteBullet : Border {
	#region BindableProperty: IsComplete
	public static readonly BindableProperty IsCompleteProperty
		= BindableProperty.Create(
			nameof(IsComplete),
			typeof(bool),
			typeof(ListItemCompleteBullet),
			default(bool),
			defaultBindingMode: BindingMode.TwoWay,
			propertyChanged: OnIsCompleteChanged);

	private static void OnIsCompleteChanged(BindableObject bindable, object oldValue, object newValue) {
		if (bindable is ListItemCompleteBullet bullet &&
			newValue is bool value) {
			// A binding writes through SetValue and skips the CLR setter, so calling the setter
			// here raises the derived notifications. Its SetValue finds the value unchanged and
			// does not run this callback again.
			bullet.IsComplete = value;
		}
	}
	public bool IsComplete {
		get => (bool)GetValue(IsCompleteProperty);
		set {
			SetValue(IsCompleteProperty, value);
			OnPropertyChanged(nameof(IsCompleteColor));
			OnPropertyChanged(nameof(BulletImage));
		}
	}
	#endregion

	/// <summary>
	/// For example, IsComplete true gives the checked image and Orange, and false gives the
	/// unchecked image and AppText.
	/// </summary>
	public ImageSource BulletImage =>
		IsComplete
		? AppImages.ListItemCompleteChecked
		: AppImages.ListItemCompleteUnChecked;
	public Color IsCompleteColor =>
		IsComplete
		? Colors.Orange
		: AppColors.AppText;

	#region BindableEvent: Tapped
	/// <summary>
	/// Handlers receive the recognizer's TappedEventArgs typed as plain EventArgs.
	/// </summary>
	public delegate void TapHandler(object sender, EventArgs args);
	public event TapHandler Tapped {
		add {
			lock (_lockThis) {
				_tapHandler += value;
				AddTapGesture();
			}
		}
		remove {
			lock (_lockThis) {
				// Only the handler passed in is removed; the recognizer is detached once no
				// handler is left.
				_tapHandler -= value;
				if (_tapHandler == null)
					RemoveTapGesture();
			}
		}
	}
	#endregion

	#region private
	private readonly object _lockThis = new();
	private readonly TapGestureRecognizer _recognizer = new() { NumberOfTapsRequired = 1 };
	private TapHandler? _tapHandler = null;

	public ListItemCompleteBullet() {
		InitializeComponent();
		_recognizer.Tapped += OnTapped;
	}

	private void AddTapGesture() {
		if (!thisBorder.GestureRecognizers.Contains(_recognizer)) {
			thisBorder.GestureRecognizers.Add(_recognizer);
		}
	}
	private void RemoveTapGesture() {
		if (thisBorder.GestureRecognizers.Contains(_recognizer)) {
			thisBorder.GestureRecognizers.Remove(_recognizer);
		}
	}

	private void OnTapped(object? sender, TappedEventArgs e) {
		if (_tapHandler is not null) {
			_tapHandler(sender!, e);
		}
	}
	#endregion
}
