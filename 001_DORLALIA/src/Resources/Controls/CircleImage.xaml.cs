/*
 * Shows an image in a Frame that sizes itself into a circle around it. Changing ImageHeight or
 * ImageWidth runs a static handler. That handler fills in the other dimension when it is still
 * zero. It then uses the larger dimension plus 10 as the frame's width and height request, and
 * half of that as the corner radius.
 */
namespace DORLALIA.Resources.Controls;

public partial class CircleImage : Frame
{
    /// <summary>
    /// All three properties default to null or 0.0, bind two-way and send changes to the static
    /// handlers below.
    /// </summary>
    public static readonly BindableProperty IconImageSourceProperty =
        BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(CircleImage), null,
            BindingMode.TwoWay, null, OnIconImageSourcePropertyChanged);

    public static readonly BindableProperty ImageHeightProperty =
        BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(CircleImage), 0.0,
            BindingMode.TwoWay, null, OnImageHeightPropertyChanged);

    public static readonly BindableProperty ImageWidthProperty =
        BindableProperty.Create(nameof(ImageWidth), typeof(double), typeof(CircleImage), 0.0,
            BindingMode.TwoWay, null, OnImageWidthPropertyChanged);

    public ImageSource IconImageSource
    {
        get => (ImageSource)GetValue(IconImageSourceProperty);
        set => SetValue(IconImageSourceProperty, value);
    }

    public double ImageHeight
    {
        get => (double)GetValue(ImageHeightProperty);
        set => SetValue(ImageHeightProperty, value);
    }

    public double ImageWidth
    {
        get => (double)GetValue(ImageWidthProperty);
        set => SetValue(ImageWidthProperty, value);
    }

    public CircleImage()
    {
        InitializeComponent();
    }

    private static void OnIconImageSourcePropertyChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is CircleImage circle && newValue is ImageSource newSource)
        {
            circle.IconImageSource = newSource;
        }
    }

    private static void OnImageHeightPropertyChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is CircleImage circle && newValue is double height)
        {
            circle.ImageHeight = height;
            // A zero width is copied from the height. That assignment runs
            // OnImageWidthPropertyChanged, which works out the same size.
            if (circle.ImageWidth == 0)
            {
                circle.ImageWidth = height;
            }
            
            // The frame is 10 larger than the bigger image dimension. For example, height 40 with
            // width 0 gives width 40, size 50 and corner radius 25.
            double size = circle.ImageHeight > circle.ImageWidth ? 
                          circle.ImageHeight + 10 : 
                          circle.ImageWidth + 10;
            
            circle.WidthRequest = size;
            circle.HeightRequest = size;
            // A radius of half the square side makes the four corners meet as a circle.
            circle.CornerRadius = (float)size / 2;
        }
    }

    private static void OnImageWidthPropertyChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is CircleImage circle && newValue is double width)
        {
            circle.ImageWidth = width;
            // Like the height branch, a zero height takes the width, so setting only one dimension
            // gives a square image.
            if (circle.ImageHeight == 0)
            {
                circle.ImageHeight = width;
            }
            
            // The same max plus 10 rule applies here, so width 30 and height 60 give size 70 and
            // radius 35.
            double size = circle.ImageWidth > circle.ImageHeight ? 
                          circle.ImageWidth + 10 : 
                          circle.ImageHeight + 10;
            
            circle.WidthRequest = size;
            circle.HeightRequest = size;
            circle.CornerRadius = (float)size / 2;
        }
    }
}
