using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Handlers;
using DORLALIA.Helpers.AppMessaging.Messages.Common;

namespace DORLALIA.Resources.Controls;

public partial class ReportInSearchBar : Border
{
    readonly object lockThis = new object();

    public static readonly BindableProperty SearchTextProperty =
        BindableProperty.Create("SearchText", typeof(string), typeof(ReportInSearchBar), null, BindingMode.TwoWay);


    /// <summary>
    /// Stored as a string and converted when bound to the inner SearchBar's FontSize. The default
    /// is "22".
    /// </summary>
    public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create(nameof(FontSize), typeof(string), typeof(ReportInSearchBar), "22", BindingMode.TwoWay);

    public delegate void AutoSearchHandler(object sender, EventArgs args);

    private KeyboardHiddenNotification _keyboardHidden = new();
    CancellationTokenSource _searchTokenSource = null;

    private AutoSearchHandler _autoSearchHandler = null;
    public string SearchText
    {
        get { return (string)GetValue(SearchTextProperty); }
        set { SetValue(SearchTextProperty, value); }
    }

    public string FontSize
    {
        get => (string)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    /// <summary>
    /// Add a handler called upon each change
    /// </summary>
    public event AutoSearchHandler AutoSearchAction
    {
        add { lock (lockThis) { _autoSearchHandler += value; } }
        remove { lock (lockThis) { _autoSearchHandler -= value; } }
    }
    public ReportInSearchBar()
    {

        // Appended to the shared SearchBar handler mapper, so it applies to every SearchBar in the
        // app and is registered again on each construction.
#if ANDROID
        SearchBarHandler.Mapper.AppendToMapping("ReportInSearchBar", (handler, view) =>
        {

            // Walks the Android view tree by fixed child positions 0, 2 and 1; each step must find
            // a LinearLayout there, or the next call has nothing to act on.
            var autoWrapper = handler.PlatformView.GetChildAt(0) as Android.Widget.LinearLayout;
            autoWrapper = autoWrapper.GetChildAt(2) as Android.Widget.LinearLayout;
            autoWrapper = autoWrapper.GetChildAt(1) as Android.Widget.LinearLayout;
            autoWrapper.Background = null;
        });
#endif

        InitializeComponent();

    }

    async void OnSearchButtonPressed(object sender, EventArgs e)
    {
        if (_searchTokenSource != null)
        {
            _searchTokenSource.Cancel();
            _searchTokenSource = null;
        }

        // Handlers receive the inner SearchBar as sender, not this control.
        if (_autoSearchHandler != null) _autoSearchHandler(sender, e);

        if (this.AutoSearchBar.IsSoftInputShowing())
        {
            await this.AutoSearchBar.HideSoftInputAsync(CancellationToken.None);
        }
        // Sent whether or not the keyboard was showing, and the same message instance is reused
        // each time.
        App.Messenger.Send<KeyboardHiddenNotification>(_keyboardHidden, this);
    }

    private void OnSearchBarUnfocused(object sender, FocusEventArgs e)
    {
        if (_searchTokenSource != null)
        {
            _searchTokenSource.Cancel();
            _searchTokenSource = null;
        }
    }
    /// <summary>
    /// Only a change to empty text notifies handlers and hides the keyboard, with null counted as
    /// empty. Other edits do nothing here.
    /// </summary>
    private async void OnSearchBarTextChanged(object sender, TextChangedEventArgs e)
    {
        string oldValue = e.OldTextValue ?? string.Empty;
        string newValue = e.NewTextValue ?? string.Empty;

        // Check if the text is being cleared (deleted)
        if (newValue == "")
        {

            if (_searchTokenSource != null)
            {
                _searchTokenSource.Cancel();
                _searchTokenSource = null;
            }

            if (_autoSearchHandler != null) _autoSearchHandler(sender, e);


            if (this.AutoSearchBar.IsSoftInputShowing())
            {
                await this.AutoSearchBar.HideSoftInputAsync(CancellationToken.None);
            }
            App.Messenger.Send<KeyboardHiddenNotification>(_keyboardHidden, this);
        }
    }
}
