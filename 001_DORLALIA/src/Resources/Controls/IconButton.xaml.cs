/*
 * A Border-based button exposes a bindable icon image, icon height and icon width, all two-way
 * bindable. The height and width start at the same default size and stay linked while they are
 * equal: changing one carries the other along, and once they differ each changes on its own. Tap
 * handling is forwarded through a custom Tapped event whose subscriptions are guarded by a lock.
 */
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;

public partial class IconButton : Border
{
    public static readonly BindableProperty IconImageSourceProperty =
        BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(IconButton), null, BindingMode.TwoWay, propertyChanged: OnIconImageSourcePropertyChanged);

    private static void OnIconImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // A null new value fails the pattern match, so the callback does nothing for it.
        if (bindable is IconButton iconButton && newValue is ImageSource newIconImageSource)
        {
            iconButton.IconImageSource = newIconImageSource;
        }
    }
    
    public ImageSource IconImageSource
    {
        get => (ImageSource)GetValue(IconImageSourceProperty);
        set => SetValue(IconImageSourceProperty, value);
    }

    public static readonly BindableProperty IconHeightProperty =
        BindableProperty.Create(nameof(IconHeight), typeof(double), typeof(IconButton), AppDimensions.IconButtonImageDefaultSize, BindingMode.TwoWay, propertyChanged: OnIconHeightPropertyChanged);
    private static void OnIconHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButton iconButton && newValue is double iconHeight)
        {
            // sameSize is read before the height changes. Example: height 24, width 24, new height
            // 32 gives sameSize true, so width becomes 32. The width callback then sees old width
            // 24 against height 32, so it does not change the height again.
            var sameSize = oldValue is double oldHeight && oldHeight == iconButton.IconWidth; 
            iconButton.IconHeight = iconHeight;
            if (sameSize)
                iconButton.IconWidth = iconHeight;
        }
    }

    public double IconHeight
    {
        get => (double)GetValue(IconHeightProperty);
        set => SetValue(IconHeightProperty, value);
    }

    public static readonly BindableProperty IconWidthProperty =
        BindableProperty.Create(nameof(IconWidth), typeof(double), typeof(IconButton), AppDimensions.IconButtonImageDefaultSize, BindingMode.TwoWay, propertyChanged: OnIconWidthPropertyChanged);
    private static void OnIconWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IconButton iconButton && newValue is double iconWidth)
        {
            // Mirrors the height callback. If the old width matched the height, the height follows
            // the new width.
            var sameSize = oldValue is double oldWidth && iconButton.IconHeight == oldWidth; 
            iconButton.IconWidth = iconWidth;
            if (sameSize)
                iconButton.IconHeight = iconWidth;
        }
    }

    public double IconWidth
    {
        get => (double)GetValue(IconWidthProperty);
        set => SetValue(IconWidthProperty, value);
    }

    public delegate void TapHandler(object sender, EventArgs args);
    TapHandler? _tapped = null;

    /// <summary>
    /// Serialises adding and removing Tapped handlers on the _tapped delegate.
    /// </summary>
    private readonly object _lockThis = new();
    public event TapHandler? Tapped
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

    public IconButton()
    {
        InitializeComponent();
    }

    void OnTapped(object s,EventArgs e)
    {
        // Forwards the original sender and arguments. With no subscribers, nothing is invoked.
        _tapped?.Invoke(s,e);
    }
}
