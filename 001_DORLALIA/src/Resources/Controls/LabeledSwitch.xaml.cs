/*
 * A content view pairing a caption with a switch, exposing Caption, IsToggled and SwitchPosition
 * as two-way bindable properties. Their change callbacks re-enter the matching CLR setters, so
 * values arriving through bindings also raise change notifications for the derived
 * CaptionTextColor, SwitchColumn and SwitchMargin properties. Tapping the caption flips IsToggled,
 * and OnSwitchToggled forwards the switch's event to Toggled subscribers.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
namespace DORLALIA.Resources.Controls;

public partial class LabeledSwitch : ContentView
{
    #region Dependency Properties

    public static readonly BindableProperty CaptionProperty = BindableProperty.Create(
        propertyName: "Caption",
        returnType: typeof(string),
        declaringType: typeof(LabeledSwitch),
        defaultValue: string.Empty,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: OnCaptionPropertyChanged);

    /// <summary>
    /// Defaults to false, so CaptionTextColor starts as the untoggled color.
    /// </summary>
    public static readonly BindableProperty IsToggledProperty = BindableProperty.Create(
        propertyName: "IsToggled",
        returnType: typeof(bool),
        declaringType: typeof(LabeledSwitch),
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: OnIsToggledPropertyChanged);

    /// <summary>
    /// Defaults to Right, which gives column 2 and a zero margin.
    /// </summary>
    public static readonly BindableProperty SwitchPositionProperty = BindableProperty.Create(
        propertyName: "SwitchPosition",
        returnType: typeof(LabeledSwitchPosition),
        declaringType: typeof(LabeledSwitch),
        defaultValue: LabeledSwitchPosition.Right,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: OnSwitchPositionPropertyChanged);


    #endregion


    #region Event and Delegate

    /// <summary>
    /// Backing delegate for Toggled; the accessors below guard every change to it with _lockThis.
    /// </summary>
    private ToggledHandler? _toggled;

    private readonly object _lockThis = new();

    public delegate void ToggledHandler(object sender, ToggledEventArgs args);

    public event ToggledHandler Toggled
    {
        add
        {
            lock (_lockThis)
            {
                _toggled += value;
            }
        }
        remove
        {
            lock (_lockThis)
            {
                _toggled -= value;
            }
        }
    }

    #endregion


    #region Properties

    public string Caption
    {
        get { return (string)GetValue(CaptionProperty); }
        set { SetValue(CaptionProperty, value); }
    }

    /// <summary>
    /// Recomputed on every read; IsToggled's setter raises its change notification so bound views
    /// read it again.
    /// </summary>
    public Color CaptionTextColor => IsToggled ? AppColors.LabeledSwitchToggled : AppColors.LabeledSwitchUntoggled;

    public bool IsToggled
    {
        get { return (bool)GetValue(IsToggledProperty); }
        set
        {
            SetValue(IsToggledProperty, value);
            // Needed because CaptionTextColor has no backing bindable property of its own.
            OnPropertyChanged(nameof(CaptionTextColor));
        }
    }

    public LabeledSwitchPosition SwitchPosition
    {
        get { return (LabeledSwitchPosition)GetValue(SwitchPositionProperty); }
        set
        {
            SetValue(SwitchPositionProperty, value);
            // SwitchOnLeft and SwitchOnRight are not notified here, only the column and margin.
            OnPropertyChanged(nameof(SwitchColumn));
            OnPropertyChanged(nameof(SwitchMargin));
        }
    }

    public bool SwitchOnLeft => SwitchPosition == LabeledSwitchPosition.Left;

    public bool SwitchOnRight => SwitchPosition == LabeledSwitchPosition.Right;

    /// <summary>
    /// Left gives a right margin of 10 (0, 0, 10, 0); Right gives zero on all sides.
    /// </summary>
    public Thickness SwitchMargin => new(0, 0, SwitchOnLeft ? 10 : 0, 0);

    /// <summary>
    /// Left maps to column 0, any other position to column 2.
    /// </summary>
    public int SwitchColumn => SwitchOnLeft ? 0 : 2;

    #endregion



    /// <summary>
    /// Assigning through the CLR setter routes binding-driven changes through the setters' extra
    /// notifications; a non-string new value is ignored.
    /// </summary>
    private static void OnCaptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is LabeledSwitch labeledSwitch && newValue is string value)
        {
            labeledSwitch.Caption = value;
        }
    }

    private static void OnIsToggledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is LabeledSwitch labeledSwitch && newValue is bool value)
        {
            labeledSwitch.IsToggled = value;
        }
    }

    private static void OnSwitchPositionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is LabeledSwitch labeledSwitch && newValue is LabeledSwitchPosition value)
        {
            labeledSwitch.SwitchPosition = value;
        }
    }

    public LabeledSwitch()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Flips the bound state, so the caption acts as a second toggle target beside the switch.
    /// </summary>
    private void OnCaptionTapped(object sender, TappedEventArgs e)
    {
        IsToggled = !IsToggled;
    }

    /// <summary>
    /// Passes on the switch's own sender and args unchanged; with no subscribers nothing happens.
    /// </summary>
    private void OnSwitchToggled(object sender, ToggledEventArgs e)
    {
        if (_toggled is not null)
        {
            _toggled(sender, e);
        }
    }
}
