/*
 * Lets the user zoom its Content with a pinch and move it with a pan, by setting Content's Scale
 * and TranslationX/Y with the anchor at the top-left. Both gesture handlers share the scale and
 * offset fields. A pinch writes panX and panY, so a later pan starts where the zoom left off. A
 * finished pan stores xOffset and yOffset for the next pinch. A listener on Content, attached on
 * Loaded, caps the translation and calls Reset when Scale returns to 1.
 */
using DORLALIA.Helpers.ErrorLog;

namespace Initial_Response.Resources.Controls;

public class PinchToZoomContainer : ContentView
{

    private double _contentFullWidth => Content == null ? 0 : Content.Width + Content.Margin.HorizontalThickness;
    private double _contentFullHeight => Content == null ? 0 : Content.Height + Content.Margin.VerticalThickness;

    /// <summary>
    /// True once Content has been moved or scaled away from 1.
    /// </summary>
    public bool CanScroll => IsPanned || IsZoomed;

    public bool IsPanned => Content != null && (Content.TranslationX != 0 || Content.TranslationY != 0);
    public bool IsZoomed => Content != null && Content.Scale != 1;

    /// <summary>
    /// Scale accumulated over pinch updates, never below 1.
    /// </summary>
    double currentScale = 1;
    double startScale = 1;
    /// <summary>
    /// Translation at the end of the last gesture, used by the pinch to locate its origin on
    /// Content.
    /// </summary>
    double xOffset = 0;
    double yOffset = 0;

    /// <summary>
    /// Translation that the next pan adds its total movement to.
    /// </summary>
    double panX, panY;

    PinchGestureRecognizer _pinchGesture = new PinchGestureRecognizer();
    PanGestureRecognizer _panGesture = new PanGestureRecognizer();

    public PinchToZoomContainer()
    {
        _pinchGesture.PinchUpdated += OnPinchUpdated;
        _panGesture.PanUpdated += OnPanUpdated;

        this.GestureRecognizers.Add(_pinchGesture);
        this.GestureRecognizers.Add(_panGesture);

        this.Loaded += OnPinchToZoomContainerLoaded;
        // Each Loaded subscribes once, so Unloaded takes the handler off again.
        this.Unloaded += (s, e) => Content.PropertyChanged -= OnPropertyChanged;
    }

    private void OnPinchToZoomContainerLoaded(object sender, EventArgs e)
    {
        // Content must already be set when the container loads, because it is dereferenced here.
        Content.PropertyChanged += OnPropertyChanged;
    }

    private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        try
        {
            if (e.PropertyName == TranslationXProperty.PropertyName)
            {
                // The cap is 80% of Content's size, with the same sign as the current translation.
                // With Width 500 and Scale 2, a TranslationX of 450 is cut to 400. A TranslationX
                // of -900 gives -450 < -400, so it is set to -800.
                double maxPanViewWidth = Content.TranslationX > 0 ? Content.Width * 0.8 : Content.Width * -0.8;
                if (Content.TranslationX > 0 && Content.TranslationX > maxPanViewWidth)
                {
                    // Setting TranslationX raises this handler again, but the capped value no
                    // longer passes the test, so it stops there.
                    Content.TranslationX = maxPanViewWidth;
                }
                if (Content.TranslationX < 0 && Content.TranslationX / Content.Scale < maxPanViewWidth)
                {
                    Content.TranslationX = maxPanViewWidth * Content.Scale;
                }
            }

            if (e.PropertyName == TranslationYProperty.PropertyName)
            {
                double maxPanViewHeight = Content.TranslationY > 0 ? Content.Height * 0.8 : Content.Height * -0.8;
                if (Content.TranslationY > 0 && Content.TranslationY > maxPanViewHeight)
                {
                    Content.TranslationY = maxPanViewHeight;
                }
                if (Content.TranslationY < 0 && Content.TranslationY / Content.Scale < maxPanViewHeight)
                {
                    Content.TranslationY = maxPanViewHeight * Content.Scale;
                }
            }

            if (e.PropertyName == ScaleProperty.PropertyName)
            {
                // Scale back at 1 means the zoom is gone, so all gesture state and translation are
                // cleared.
                if (Content.Scale == 1)
                {
                    Reset();
                }
            }
        }
        catch (Exception ex)
        {
            ex.Log();
        }
    }

    /// <summary>
    /// Returns Content to its untransformed state and zeroes every scale and offset field, so the
    /// next gesture starts fresh.
    /// </summary>
    public void Reset()
    {
        currentScale = 1;
        startScale = 1;

        xOffset = 0;
        yOffset = 0;

        panX = 0;
        panY = 0;

        Content.TranslationX = 0;
        Content.TranslationY = 0;
        Content.Scale = 1;
        Content.AnchorX = 0;
        Content.AnchorY = 0;

        // These call the inherited OnPropertyChanged(string), not the two-argument handler above,
        // so bindings to the three properties refresh.
        OnPropertyChanged(nameof(IsPanned));
        OnPropertyChanged(nameof(IsZoomed));
        OnPropertyChanged(nameof(CanScroll));
    }

    private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        double x = e.TotalX;
        double y = e.TotalY;

        switch (e.StatusType)
        {
            case GestureStatus.Running:
                // The bounds keep the scaled Content covering its original area. At scale 1 the
                // range is [0, 0], so panning has no effect until zoomed. With Width 300 and scale
                // 2, panX -100 plus TotalX -250 gives -350, clamped to -300.
                double zoomingPanViewWidth = -Content.Width * (currentScale - 1);
                double zoomingPanViewHeight = -Content.Height * (currentScale - 1);

                Content.TranslationX = Math.Clamp(panX + e.TotalX, zoomingPanViewWidth, 0);
                Content.TranslationY = Math.Clamp(panY + e.TotalY, zoomingPanViewHeight, 0);
                break;

            case GestureStatus.Completed:
                // Saves the end position as the base for the next pan and the offset for the next
                // pinch.
                panX = Content.TranslationX;
                panY = Content.TranslationY;
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
                break;
        }

        OnPropertyChanged(nameof(IsPanned));
        OnPropertyChanged(nameof(IsZoomed));
        OnPropertyChanged(nameof(CanScroll));
    }

    void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
    {
        if (e.Status == GestureStatus.Started)
        {
            // Store the current scale factor applied to the wrapped user interface element,
            // and zero the components for the center point of the translate transform.
            startScale = Content.Scale;

            Content.AnchorX = 0;
            Content.AnchorY = 0;
        }

        if (e.Status == GestureStatus.Running)
        {
            // Calculate the scale factor to be applied.
            currentScale += (e.Scale - 1) * startScale;
            // With startScale 1, updates of 1.1 and then 0.8 give 1.1 and then 0.9, which is
            // raised to 1.
            currentScale = Math.Max(1, currentScale);


            // Converts the origin from a fraction of the container to a fraction of Content. When
            // both are 400 wide at X 0, xOffset 0 and startScale 1, originX equals
            // e.ScaleOrigin.X.
            double renderedX = Content.X + xOffset;
            double deltaX = renderedX / base.Width;
            double deltaWidth = base.Width / (Content.Width * startScale);
            double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

            double renderedY = Content.Y + yOffset;
            double deltaY = renderedY / base.Height;
            double deltaHeight = base.Height / (Content.Height * startScale);
            double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;
            
            // Keeps the pinch point under the fingers. With origin 0.5, width 400 and scale going
            // from 1 to 1.5, the target is -100, and 200 * 1.5 - 100 = 200.
            double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
            double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

            Content.TranslationX = Math.Clamp(targetX, -Content.Width * (currentScale - 1), 0);
            Content.TranslationY = Math.Clamp(targetY, -Content.Height * (currentScale - 1), 0);

            Content.Scale = currentScale;

            // Keeps the pan base in step, so a pan right after a pinch continues from the zoomed
            // position.
            panX = Content.TranslationX;
            panY = Content.TranslationY;
        }

        if (e.Status == GestureStatus.Completed)
        {
            xOffset = Content.TranslationX;
            yOffset = Content.TranslationY;

            panX = Content.TranslationX;
            panY = Content.TranslationY;
        }

        OnPropertyChanged(nameof(IsPanned));
        OnPropertyChanged(nameof(IsZoomed));
        OnPropertyChanged(nameof(CanScroll));
    }
}
