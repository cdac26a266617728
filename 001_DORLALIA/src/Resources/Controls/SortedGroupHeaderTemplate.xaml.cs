/*
 * A MAUI Grid that serves as a group header, with add and edit icons and a text alignment setting.
 * Each icon's visibility depends on two bindable flags. Each flag's change callback passes the new
 * value through the CLR setter, which stores it and raises a change notice for the combined
 * visibility property. Because of this, bindings to AddIconIsVisible or EditIconIsVisible refresh
 * whether a flag was set in code or by a binding. Tap handlers forward to two lock-guarded events
 * that callers subscribe to.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using System;

namespace DORLALIA.Resources.Controls;

public partial class SortedGroupHeaderTemplate : Grid
{
    #region Bindable Properties
    /// <summary>
    /// Defaults to true, so the add icon's visibility is governed by CanAdd alone unless a caller
    /// turns this off.
    /// </summary>
    public static readonly BindableProperty ShowAddIconProperty =
                BindableProperty.Create(nameof(ShowAddIcon),
                                        typeof(bool),
                                        typeof(SortedGroupHeaderTemplate),
                                        true,
                                        BindingMode.OneWay,
                                        propertyChanged: OnShowAddIconPropertyChanged);

    /// <summary>
    /// Defaults to false, so the add icon starts hidden until CanAdd becomes true.
    /// </summary>
    public static readonly BindableProperty CanAddProperty =
                BindableProperty.Create(nameof(CanAdd),
                                        typeof(bool),
                                        typeof(SortedGroupHeaderTemplate),
                                        false,
                                        BindingMode.OneWay,
                                        propertyChanged: OnCanAddPropertyChanged);

    public static readonly BindableProperty ShowEditIconProperty =
                BindableProperty.Create(nameof(ShowEditIcon),
                                        typeof(bool),
                                        typeof(SortedGroupHeaderTemplate),
                                        true,
                                        BindingMode.OneWay,
                                        propertyChanged: OnShowEditIconPropertyChanged);

    public static readonly BindableProperty CanEditProperty =
                BindableProperty.Create(nameof(CanEdit),
                                        typeof(bool),
                                        typeof(SortedGroupHeaderTemplate),
                                        false,
                                        BindingMode.OneWay,
                                        propertyChanged: OnCanEditPropertyChanged);

    /// <summary>
    /// Defaults to centered text.
    /// </summary>
    public static readonly BindableProperty TextAlignProperty =
                BindableProperty.Create(nameof(TextAlign),
                                        typeof(TextAlignment),
                                        typeof(SortedGroupHeaderTemplate),
                                        TextAlignment.Center,
                                        BindingMode.OneWay,
                                        propertyChanged: OnTextAlignPropertyChanged);
    #endregion

    #region Callback Functions
    private static void OnShowAddIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // A binding updates the value through SetValue without going through the CLR setter, so
        // calling the setter here is what raises the AddIconIsVisible notice. Setting the same
        // value again does not fire this callback a second time.
        if (bindable is SortedGroupHeaderTemplate sortedGroupHeaderTemplate
            && newValue is bool show)
        {
            sortedGroupHeaderTemplate.ShowAddIcon = show;
        }
    }

    private static void OnCanAddPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is SortedGroupHeaderTemplate sortedGroupHeaderTemplate
           && newValue is bool can)
        {
            sortedGroupHeaderTemplate.CanAdd = can;
        }
    }

    /// <summary>
    /// Example: CanAdd true and ShowAddIcon false gives false, and both true gives true. The value
    /// is computed on each read, so bindings see a change only through the notices the two setters
    /// raise.
    /// </summary>
    public bool AddIconIsVisible => CanAdd && ShowAddIcon;
    public bool ShowAddIcon
    {
        get => (bool)GetValue(ShowAddIconProperty);
        set
        {
            SetValue(ShowAddIconProperty, value);
            OnPropertyChanged(nameof(AddIconIsVisible));
        }
    }

    public bool CanAdd
    {
        get => (bool)GetValue(CanAddProperty);
        set
        {
            SetValue(CanAddProperty, value);
            OnPropertyChanged(nameof(AddIconIsVisible));
        }
    }

    private static void OnShowEditIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Same routing as the add flags: calling the setter raises the EditIconIsVisible notice
        // after a binding update.
        if (bindable is SortedGroupHeaderTemplate sortedGroupHeaderTemplate
            && newValue is bool show)
        {
            sortedGroupHeaderTemplate.ShowEditIcon = show;
        }
    }

    private static void OnCanEditPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is SortedGroupHeaderTemplate sortedGroupHeaderTemplate
           && newValue is bool can)
        {
            sortedGroupHeaderTemplate.CanEdit = can;
        }
    }

    /// <summary>
    /// Mirrors AddIconIsVisible for the edit icon and is refreshed by the ShowEditIcon and CanEdit
    /// setters.
    /// </summary>
    public bool EditIconIsVisible => CanEdit && ShowEditIcon;
    public bool ShowEditIcon
    {
        get => (bool)GetValue(ShowEditIconProperty);
        set
        {
            SetValue(ShowEditIconProperty, value);
            OnPropertyChanged(nameof(EditIconIsVisible));
        }
    }

    public bool CanEdit
    {
        get => (bool)GetValue(CanEditProperty);
        set
        {
            SetValue(CanEditProperty, value);
            OnPropertyChanged(nameof(EditIconIsVisible));
        }
    }

    /// <summary>
    /// TextAlign has no derived property, so the setter here only stores the value again.
    /// </summary>
    private static void OnTextAlignPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is SortedGroupHeaderTemplate sortedGroupHeaderTemplate
            && newValue is TextAlignment textAlign)
        {
            sortedGroupHeaderTemplate.TextAlign = textAlign;
        }
    }

    public TextAlignment TextAlign
    {
        get => (TextAlignment)GetValue(TextAlignProperty);
        set => SetValue(TextAlignProperty, value);
    }
    #endregion

    #region Events
    public delegate void TappedHandler(object sender, EventArgs args);

    /// <summary>
    /// Shared by both events' add and remove accessors, so subscription changes to either delegate
    /// field do not interleave.
    /// </summary>
    private object _lockThis = new();
    public event TappedHandler AddIconTapped
    {
        add
        {
            lock (_lockThis)
            {
                _addIconTapped += value;
            }
        }
        remove
        {
            lock (_lockThis)
            {
                _addIconTapped -= value;
            }
        }
    }

    private TappedHandler _addIconTapped;

    public event TappedHandler EditIconTapped
    {
        add
        {
            lock (_lockThis)
            {
                _editIconTapped += value;
            }
        }
        remove
        {
            lock (_lockThis)
            {
                _editIconTapped -= value;
            }
        }
    }

    private TappedHandler _editIconTapped;
    #endregion

    /// <summary>
    /// InitializeComponent loads the layout from the paired XAML markup.
    /// </summary>
    public SortedGroupHeaderTemplate()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Forwards the original sender and args unchanged to AddIconTapped subscribers. With none
    /// subscribed, nothing happens.
    /// </summary>
    public void OnAddIconTapped(object sender, EventArgs e)
    {
        if (_addIconTapped is not null)
        {
            _addIconTapped.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Same forwarding as OnAddIconTapped, for EditIconTapped subscribers.
    /// </summary>
    public void OnEditIconTapped(object sender, EventArgs e)
    {
        if (_editIconTapped is not null)
        {
            _editIconTapped.Invoke(sender, e);
        }
    }
}
