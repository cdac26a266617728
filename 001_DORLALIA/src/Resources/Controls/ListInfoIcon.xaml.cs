/*
 * Exposes a Tapped event whose subscribers share one single-tap recognizer, which is attached to
 * thisLayout only while at least one handler is subscribed. Subscriptions change under a lock, and
 * each tap the recognizer reports is passed on to the combined handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

public partial class ListInfoIcon : HorizontalStackLayout {
	public delegate void TapHandler(object sender, TappedEventArgs args);

	public event TapHandler Tapped {
		add {
			lock (_lockThis) {
				_tapHandler += value;
				// The Contains check keeps a second subscriber from adding the recognizer twice.
				AddTapGesture();
			}
		}

		remove {
			lock (_lockThis) {
				// The recognizer is detached once no handler remains subscribed.
				_tapHandler -= value;
				if (_tapHandler == null)
					RemoveTapGesture();
			}
		}
	}

	private readonly object _lockThis = new();
	private readonly TapGestureRecognizer _recognizer = new() { NumberOfTapsRequired = 1 };
	private TapHandler? _tapHandler = null;

	public ListInfoIcon() {
		InitializeComponent();
		// This is wired once. Attaching or detaching the recognizer then decides whether taps
		// arrive.
		_recognizer.Tapped += OnTapped;
	}

	private void AddTapGesture() {
		if (!thisLayout.GestureRecognizers.Contains(_recognizer)) {
			thisLayout.GestureRecognizers.Add(_recognizer);
		}
	}
	private void RemoveTapGesture() {
		if (thisLayout.GestureRecognizers.Contains(_recognizer)) {
			thisLayout.GestureRecognizers.Remove(_recognizer);
		}
	}

	private void OnTapped(object? sender, TappedEventArgs e) {
		if (_tapHandler is not null) {
			_tapHandler(sender!, e);
		}
	}
}
