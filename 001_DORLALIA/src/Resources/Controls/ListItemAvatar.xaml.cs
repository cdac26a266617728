/*
 * Uses the same tap-forwarding pattern as ListInfoIcon, but on the avatar itself. The first
 * subscriber attaches a single-tap recognizer to the control's own GestureRecognizers, and the
 * last one removed detaches it. Taps are passed on to the combined handler, with subscriptions
 * changed under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

public partial class ListItemAvatar : AvatarView {
	public delegate void TapHandler(object sender, TappedEventArgs args);

	public event TapHandler Tapped {
		add {
			lock (_lockThis) {
				_tapHandler += value;
				// The guard leaves exactly one recognizer attached however many handlers
				// subscribe.
				if (!GestureRecognizers.Contains(_tapRecognizer)) {
					GestureRecognizers.Add(_tapRecognizer);
				}
			}
		}

		remove {
			lock (_lockThis) {
				_tapHandler -= value;
				// The recognizer is detached once no handler is left subscribed.
				if (_tapHandler == null && GestureRecognizers.Contains(_tapRecognizer)) {
					GestureRecognizers.Remove(_tapRecognizer);
				}
			}
		}
	}

	private readonly object _lockThis = new();
	private readonly TapGestureRecognizer _tapRecognizer = new() { NumberOfTapsRequired = 1 };
	private TapHandler? _tapHandler = null;

	public ListItemAvatar() {
		InitializeComponent();
		_tapRecognizer.Tapped += OnTapped;
	}

	private void OnTapped(object? sender, TappedEventArgs e) {
		if (_tapHandler is not null) {
			_tapHandler(sender!, e);
		}
	}
}
