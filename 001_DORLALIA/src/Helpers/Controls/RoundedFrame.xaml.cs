/*
 * Extends Border with three one-way bindable settings: a border width, a flag for whether all
 * corners apply, and a corner style from RoundedFrameOptions. It also has two events, each raised
 * through a protected virtual method that derived classes can call or override.
 */
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Helpers.Controls;
public partial class RoundedFrame : Border
{
    public RoundedFrame()
    {
    }

    /// <summary>
    /// Defaults to 0. Because the binding is one-way, values flow from the binding source into the
    /// control, and changes made here are not written back.
    /// </summary>
    public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(RoundedFrame), (double)0, BindingMode.OneWay);
    public double BorderWidth
    {
        get => (double)GetValue(BorderWidthProperty);
        set => SetValue(BorderWidthProperty, value);
    }


    public static readonly BindableProperty AllCornersProperty = BindableProperty.Create(nameof(AllCorners), typeof(bool), typeof(RoundedFrame), true, BindingMode.OneWay);
    public bool AllCorners
    {
        get => (bool)GetValue(AllCornersProperty);
        set => SetValue(AllCornersProperty, value);
    }

    /// <summary>
    /// Defaults to RoundedFrameOptions.Rounded, and AllCorners above defaults to true.
    /// </summary>
    public static readonly BindableProperty RoundedCornerProperty = BindableProperty.Create(nameof(RoundedCorner), typeof(RoundedFrameOptions), typeof(RoundedFrame), RoundedFrameOptions.Rounded, BindingMode.OneWay);
    public RoundedFrameOptions RoundedCorner
    {
        get => (RoundedFrameOptions)GetValue(RoundedCornerProperty);
        set => SetValue(RoundedCornerProperty, value);
    }

    public event EventHandler RoundedCornerChanged;
    public event EventHandler AllCornersChanged;

    /// <summary>
    /// The null-conditional invoke makes this a no-op when no handler is attached.
    /// </summary>
    protected virtual void OnRoundedCornerChanged(EventArgs e)
    {
        RoundedCornerChanged?.Invoke(this, e);
    }

    protected virtual void OnAllCornersChanged(EventArgs e)
    {
        AllCornersChanged?.Invoke(this, e);
    }




}
