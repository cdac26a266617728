/*
 * Search box that debounces typing before notifying its AutoSearchAction subscribers. Each text
 * change cancels any pending wait in _searchTokenSource and starts a new one-second wait. When
 * that wait finishes, it hides the soft keyboard and invokes the subscribers. Pressing the search
 * button or losing focus cancels the pending wait and sends a KeyboardHiddenNotification through
 * AppMessenger; the button press also invokes the subscribers at once.
 */
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.Constants;
using System.Threading;

namespace DORLALIA.Resources.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AutoSearchBar : Border
{
	#region Custom Properties

	public static readonly BindableProperty PlaceholderProperty =
		BindableProperty.Create(
			propertyName: nameof(Placeholder),
			returnType: typeof(string),
			declaringType: typeof(AutoSearchBar),
			defaultValue: "");

	public string Placeholder
	{
		get { return (string)GetValue(PlaceholderProperty); }
		set { SetValue(PlaceholderProperty, value); }
	}

	public static readonly BindableProperty SearchTextProperty =
		BindableProperty.Create(
			propertyName: nameof(SearchText),
			returnType: typeof(string),
			declaringType: typeof(AutoSearchBar));

	public string SearchText
	{
		get { return (string)GetValue(SearchTextProperty); }
		set { SetValue(SearchTextProperty, value); }
	}

	#endregion

	#region Event Handlers

	public delegate void AutoSearchHandler(object sender, EventArgs args);
	/// <summary>
	/// Adding and removing handlers both lock _lockThis, so subscriptions from several threads do
	/// not lose each other's delegates.
	/// </summary>
	public event AutoSearchHandler AutoSearchAction
	{
		add 
		{
			lock (_lockThis)
			{
                _autoSearchHandler += value;
            }
		}
		remove 
		{
			lock (_lockThis)
			{
                _autoSearchHandler -= value;
            }
		}
	}

	#endregion

	#region Class Variables

	private object _lockThis = new object();
	/// <summary>
	/// Null whenever no debounce wait is pending; each text change replaces it with a fresh source.
	/// </summary>
	private CancellationTokenSource _searchTokenSource = null;
	/// <summary>
	/// One instance is reused for every hide notification this control sends.
	/// </summary>
	private KeyboardHiddenNotification _keyboardHidden = new KeyboardHiddenNotification();
	private AutoSearchHandler _autoSearchHandler = null;

	#endregion

	#region Constructor

	public AutoSearchBar()
	{
		InitializeComponent();
	}

	#endregion

	#region Public Functions

	public bool IsKeyboardShowing()
	{
		return searcher.IsSoftInputShowing();
	}

	public async void HideKeyboard()
	{
        // I know that usually we don't put await in a function by itself
        // but since we call this from within the init to remove focus
        // the keyboard won't hide unless we wait.
        await searcher.HideSoftInputAsync(new CancellationToken());
	}

	public void ClearFocus()
	{
		searcher.Unfocus();
		// HideKeyboard is async void, so ClearFocus returns before the keyboard has finished
		// hiding.
		HideKeyboard();
	}

	#endregion

	#region Event Handlers

	private async void OnSearchButtonPressed(object sender, EventArgs e)
	{
        await searcher.HideSoftInputAsync(new CancellationToken());

		// Ensure we stop trying to update search
		if(_searchTokenSource != null)
		{
			// Cancelling here stops a pending text-change wait from firing a second search after
			// this explicit one.
			_searchTokenSource.Cancel();
			_searchTokenSource = null;
		}

		// Send the search notification
		_autoSearchHandler?.Invoke(sender, e);

		// Send hide notification
		AppMessenger.Shared.Send<KeyboardHiddenNotification>(_keyboardHidden, this);
	}

	private async void OnSearchBarFocused(object sender, FocusEventArgs e)
	{
		await Task.Delay(1);
	}

	private async void OnSearchBarUnfocused(object sender, FocusEventArgs e)
	{
		await Task.Delay(1);

		// Send hide notification
		AppMessenger.Shared.Send<KeyboardHiddenNotification>(_keyboardHidden, this);

		// Ensure we stop trying to update search
		if (_searchTokenSource != null)
		{
			_searchTokenSource.Cancel();
			_searchTokenSource = null;
		}
	}

	private async void OnSearchBarTextChanged(object sender, TextChangedEventArgs e)
	{
		// Null text is treated as empty, so a change from null to an empty string does not count
		// as an edit.
		string oldValue = e.OldTextValue ?? string.Empty;
		string newValue = e.NewTextValue ?? string.Empty;

		if (oldValue != newValue)
		{
			try
			{
				// With no subscribers no wait is started at all.
				if (_autoSearchHandler != null)
				{
					// Stop previous callback if it's still waiting
					if (_searchTokenSource != null)
					{
						_searchTokenSource.Cancel();
						_searchTokenSource = null;
					}

					// Start our search retrieval
					_searchTokenSource = new CancellationTokenSource();
					CancellationToken searchToken = _searchTokenSource.Token;
					searchToken.ThrowIfCancellationRequested();
					// Cancelling the token makes this throw TaskCanceledException, which the empty
					// catch swallows. For example, typing "a" and then "ab" 400 ms later cancels
					// the first wait, so the search runs once, 1000 ms after "ab".
					await Task.Delay(1000, searchToken);

					// Not canceled, perform seatch
					if (!_searchTokenSource.IsCancellationRequested)
					{
                        await searcher.HideSoftInputAsync(new CancellationToken());
                        _autoSearchHandler.Invoke(sender, e);
					}
				}
			}
			catch (TaskCanceledException)
			{

			}
			catch (Exception ex)
			{
				// Other failures are logged rather than rethrown, because nothing awaits this
				// async void handler.
				Helpers.ErrorLog.ErrLog.Log(ex);
			}
		}
	}

	#endregion
}
