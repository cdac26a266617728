/*
 * A custom MAUI border that acts as a tappable icon button with an optional text label on one of
 * four sides. Bindable properties hold the icon, its size, the text, its colour and its position.
 * Each change-callback re-enters the matching CLR setter, which calls TriggerPropertyChanges so
 * that the computed layout values are re-announced to the XAML bindings. Text size is read from
 * the measured label, so size-change handling raises the same notifications again once the label
 * has been laid out. Taps are forwarded to subscribers of the Tapped event.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using System.Runtime.CompilerServices;

namespace DORLALIA.Resources.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class IconButtonWithText : Border
{
    #region Event Section

    /// <summary>
    /// Guards the add and remove accessors so that two threads subscribing at once cannot lose a
    /// handler when the delegate is combined.
    /// </summary>
    private readonly object _lockThis = new();
    public delegate void TapHandler(object sender, EventArgs args);
    private TapHandler _tapped = null;
    public event TapHandler Tapped
    {
        add
        {
            lock (_lockThis)
            {
                _tapped += value;
            }
        }
        remove
        {
            lock (_lockThis)
            {
                _tapped -= value;
            }
        }
    }
    /// <summary>
    /// Left and right padding both give a 5-unit gap on the left edge; top and bottom text get no
    /// padding.
    /// </summary>
    private readonly Thickness _leftTextPadding = new Thickness(5, 0, 0, 0);
    private readonly Thickness _rightTextPadding = new Thickness(5, 0, 0, 0);
    private readonly Thickness _noTextPadding = new Thickness(0, 0, 0, 0);
    #endregion

    #region Bindable Properties Section

    public static readonly BindableProperty IconImageSourceProperty =
        BindableProperty.Create("IconImageSource", typeof(ImageSource), typeof(IconButtonWithText), null, BindingMode.OneWay, null, OnIconImageSourcePropertyChanged);
    /// <summary>
    /// The binding engine writes through SetValue and skips the CLR setter, so this re-assigns the
    /// same value through the property to reach its setter.
    /// </summary>
    private static void OnIconImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButtonWithText control && newValue is ImageSource newIconSource)
        {
            control.IconImageSource = newIconSource;
        }
    }
    public ImageSource IconImageSource
    {
        get
        {
            return (ImageSource)GetValue(IconImageSourceProperty);
        }
        set
        {
            SetValue(IconImageSourceProperty, value);
        }
    }
    public static readonly BindableProperty IconHeightProperty =
            BindableProperty.Create("IconHeight", typeof(double), typeof(IconButtonWithText), AppDimensions.IconButtonImageDefaultSize, BindingMode.OneWay, null, OnIconHeightPropertyChanged);
    /// <summary>
    /// By the time this runs, the new height is already stored. The check therefore compares the
    /// old height with the current width, and the width is copied only when the two were equal.
    /// </summary>
    private static void OnIconHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButtonWithText control && newValue is double newHeight)
        {
            // Worked example: at 24x24, setting height to 32 finds old height 24 equal to width
            // 24, so width becomes 32. The width callback then compares height 32 with old width
            // 24, finds them unequal and stops, which prevents endless mutual updates.
            var isSquared = oldValue is double oldHeight && oldHeight == control.IconWidth;
            control.IconHeight = newHeight;
            if (isSquared)
            {
                control.IconWidth = newHeight;
            }
        }
    }
    public double IconHeight
    {
        get
        {
            return (double)GetValue(IconHeightProperty);
        }
        set
        {
            SetValue(IconHeightProperty, value);
            // Refresh all derived layout values after every write, including writes routed here
            // from the change-callback.
            TriggerPropertyChanges();
        }
    }

    public static readonly BindableProperty IconWidthProperty =
            BindableProperty.Create("IconWidth", typeof(double), typeof(IconButtonWithText), AppDimensions.IconButtonImageDefaultSize, BindingMode.OneWay, null, OnIconWidthPropertyChanged);
    /// <summary>
    /// This is the mirror of the height callback, with width leading. Here the new width is already
    /// stored when the check runs, so the old width is compared.
    /// </summary>
    private static void OnIconWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButtonWithText control && newValue is double newWidth)
        {
            // Setting width from 24 to 32 on a 24x24 icon copies 32 into height. The height
            // callback then sees old height 24 against width 32, so it does not bounce back.
            var isSquared = oldValue is double oldWidth && control.IconHeight == oldWidth;
            control.IconWidth = newWidth;
            if (isSquared)
            {
                control.IconHeight = newWidth;
            }
        }
    }
    public double IconWidth
    {
        get
        {
            return (double)GetValue(IconWidthProperty);
        }
        set
        {
            SetValue(IconWidthProperty, value);
            TriggerPropertyChanges();
        }
    }
    public static readonly BindableProperty ButtonTextProperty =
        BindableProperty.Create("ButtonText", typeof(string), typeof(IconButtonWithText), String.Empty, BindingMode.OneWay, null, OnButtonTextPropertyChanged);
    private static void OnButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButtonWithText control && newValue is string newtext)
        {
            // Routes a bound text change through the setter so that visibility and layout are
            // recomputed.
            control.ButtonText = newtext;
        }
    }
    public string ButtonText
    {
        get
        {
            return (string)GetValue(ButtonTextProperty);
        }
        set
        {
            SetValue(ButtonTextProperty, value);
            TriggerPropertyChanges();
        }
    }

    public static readonly BindableProperty TextPositionProperty =
        BindableProperty.Create("TextPosition", typeof(IconButtonTextPosition), typeof(IconButtonWithText), IconButtonTextPosition.None, BindingMode.OneWay, null, OnTextPositionPropertyChanged);
    private static void OnTextPositionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButtonWithText control && newValue is IconButtonTextPosition position)
        {
            control.TextPosition = position;
        }
    }
    public IconButtonTextPosition TextPosition
    {
        get
        {
            return (IconButtonTextPosition)GetValue(TextPositionProperty);
        }
        set
        {
            SetValue(TextPositionProperty, value);
            TriggerPropertyChanges();
        }
    }
    /// <summary>
    /// Only the colour is stored; no computed size depends on it, so the setter raises no layout
    /// refresh.
    /// </summary>
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create("TextColor", typeof(Color), typeof(IconButtonWithText), AppColors.AppThemeButtonText, BindingMode.OneWay, null, OnIconImageSourcePropertyChanged);
    public Color TextColor
    {
        get
        {
            return (Color)GetValue(TextColorProperty);
        }
        set
        {
            SetValue(TextColorProperty, value);
        }
    }
    #endregion

    #region Computed Properties

    /// <summary>
    /// A side with no text keeps a 1-unit size instead of the text size.
    /// </summary>
    public double TopHeight => IsTopText ? TextHeight : 1;
    public double BottomHeight => IsBottomText ? TextHeight : 1;
    public double LeftWidth => IsLeftText ? TextWidth : 1;
    public double RightWidth => IsRightText ? TextWidth : 1;
    /// <summary>
    /// Adds 12 units around the content. For example, text 40 wide on the left of a 24-wide icon
    /// gives a layout width of 64 and a button width of 76.
    /// </summary>
    public double ButtonWidth => LayoutWidth + 12;
    public double ButtonHeight => LayoutHeight + 12;
    /// <summary>
    /// Side-placed text adds its width to the icon's. With top or bottom text, the wider of the two
    /// wins, so text 40 and icon 24 give 40.
    /// </summary>
    public double LayoutWidth => IsLeftText || IsRightText ? TextWidth + IconWidth : Math.Max(TextWidth, IconWidth);
    public double LayoutHeight => IsTopText || IsBottomText ? TextHeight + IconHeight : Math.Max(TextHeight, IconHeight);
    /// <summary>
    /// Reads the label's laid-out size, so the value is only meaningful after layout has run.
    /// </summary>
    public double TextHeight => TextIsVisible ? ButtonTextLabel.Height : 0;
    public double TextWidth => TextIsVisible ? ButtonTextLabel.Width : 0;
    /// <summary>
    /// Places the text in a 3x3 grid around the icon: top is row 0, left and right are row 1, and
    /// bottom is row 2. With no visible text, the final branch gives 2, but the label is then
    /// hidden.
    /// </summary>
    public int TextRow
    {
        get
        {
            if (IsTopText)
            {
                return 0;
            }
            else if (IsLeftText || IsRightText)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }
    /// <summary>
    /// Left is column 0, top and bottom are column 1 (centred over or under the icon) and right is
    /// column 2.
    /// </summary>
    public int TextColumn
    {
        get
        {
            if (IsLeftText)
            {
                return 0;
            }
            else if (IsTopText || IsBottomText)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
    }
    public Thickness TextPadding
    {
        get
        {
            return IsLeftText ? _leftTextPadding : IsTopText || IsBottomText ? _noTextPadding : _rightTextPadding;
        }
    }
    /// <summary>
    /// Null or empty text makes every position flag false, whatever TextPosition holds.
    /// </summary>
    public bool HaveText => !string.IsNullOrEmpty(ButtonText);
    public bool TextIsVisible => HaveText && TextPosition != IconButtonTextPosition.None;
    public bool IsTopText => HaveText && TextPosition == IconButtonTextPosition.Top;
    public bool IsLeftText => HaveText && TextPosition == IconButtonTextPosition.Left;
    public bool IsBottomText => HaveText && TextPosition == IconButtonTextPosition.Bottom;
    public bool IsRightText => HaveText && TextPosition == IconButtonTextPosition.Right;

    #endregion Computed Properties

    public IconButtonWithText()
    {
        // Builds the XAML children, including ButtonTextLabel, which the text-size properties
        // read.
        InitializeComponent();
    }

    /// <summary>
    /// Raises every computed property, from the position flags up to the outer button size, because
    /// none of them have backing storage and bindings only re-read them when told.
    /// </summary>
    private void TriggerPropertyChanges()
    {
        OnPropertyChanged(nameof(HaveText));
        OnPropertyChanged(nameof(TextIsVisible));
        OnPropertyChanged(nameof(IsTopText));
        OnPropertyChanged(nameof(IsLeftText));
        OnPropertyChanged(nameof(IsBottomText));
        OnPropertyChanged(nameof(IsRightText));

        OnPropertyChanged(nameof(TopHeight));
        OnPropertyChanged(nameof(BottomHeight));
        OnPropertyChanged(nameof(LeftWidth));
        OnPropertyChanged(nameof(RightWidth));

        OnPropertyChanged(nameof(TextHeight));
        OnPropertyChanged(nameof(TextWidth));
        OnPropertyChanged(nameof(TextPadding));
        OnPropertyChanged(nameof(TextRow));
        OnPropertyChanged(nameof(TextColumn));

        OnPropertyChanged(nameof(LayoutHeight));
        OnPropertyChanged(nameof(LayoutWidth));

        OnPropertyChanged(nameof(ButtonHeight));
        OnPropertyChanged(nameof(ButtonWidth));
    }

    private void OnTapped(object s, EventArgs e)
    {
        // Reads the delegate once and skips the call when no handler is attached, passing the
        // original sender through rather than this control.
        _tapped?.Invoke(s, e);
    }
    private void OnButtonSizeChanged(object sender, EventArgs e)
    {
        // Once the label or button has a real measured size, the text-dependent dimensions change,
        // so the bindings must re-read them.
        TriggerPropertyChanges();
    }
}
