/*
 * Connects raw Android touches on a MAUI view to the shared touch manager's handler delegates. It
 * subscribes to the Touch event of the native view behind the MAUI view and moves the subscription
 * when the handler changes. Each touch event first becomes a down, move or up call carrying the
 * pointer's ID and position in device-independent units. The event is then fed to a
 * GestureDetector, whose GestureListener calls back OnTap, OnDoubleTap or OnHold. Handlers are
 * multicast delegates managed by paired add and remove methods, and a trigger with no handlers
 * does nothing.
 */
using DORLALIA.Services.Touch;
using Android.Views;
using TouchManager = DORLALIA.Services.Touch.TouchManager;
using DORLALIA.Platforms.Android.Services.Common;
using Point = Microsoft.Maui.Graphics.Point;

namespace DORLALIA.Platforms.Android.Services.Touch;

public class NativeGestureRecognizer : INativeGestureRecognizer
{
    /// <summary>
    /// The native view whose Touch event is currently subscribed; null until the MAUI view has an
    /// Android handler.
    /// </summary>
    private global::Android.Views.View? _nativeView;
    private readonly Microsoft.Maui.Controls.View _view;
    /// <summary>
    /// Receives every touch event after the down, move and up dispatch, to detect taps, double taps
    /// and long presses.
    /// </summary>
    private readonly GestureDetector gestureDetector;

    /// <summary>
    /// GestureListener reads this to convert gesture positions to device-independent units.
    /// </summary>
    internal NativeResourceProvider resourceProvider = new();

    #region Listener Delegates

    /// <summary>
    /// Each field stays null until a handler is added, and becomes null again once all handlers are
    /// removed; the triggers check for that null.
    /// </summary>
    private TouchManager.TapEventHandler? TapHandler;
    private TouchManager.DoubleTapEventHandler? DoubleTapHandler;
    private TouchManager.HoldEventHandler? HoldHandler;
    private TouchManager.TouchDownEventHandler? TouchDownHandler;
    private TouchManager.TouchMoveEventHandler? TouchMovedHandler;
    private TouchManager.TouchUpEventHandler? TouchUpHandler;

    #endregion

    #region Initialization

    public NativeGestureRecognizer(Microsoft.Maui.Controls.View view)
    {
        _view = view ?? throw new ArgumentNullException(nameof(view));
        // A view that already has a handler is hooked immediately; otherwise hooking waits for
        // HandlerChanged.
        if (view.Handler?.PlatformView is global::Android.Views.View nativeView) OnHandlerChanged(nativeView);
        view.HandlerChanged += View_HandlerChanged;

        var context = global::Android.App.Application.Context;
        // GestureListener receives this instance, so its callbacks reach OnTap, OnDoubleTap and
        // OnHold.
        gestureDetector = new GestureDetector(context, new GestureListener(this));
    }

    private void View_HandlerChanged(object sender, EventArgs e)
    {
        // If the new handler has no Android view, the previously hooked native view stays
        // subscribed.
        if (_view.Handler?.PlatformView is global::Android.Views.View nativeView) OnHandlerChanged(nativeView);
    }

    private void OnHandlerChanged(global::Android.Views.View newNativeView)
    {
        try
        {
            // Unsubscribing the previous native view stops a replaced view from still reporting
            // touches here. Any exception is swallowed so the new view is hooked regardless.
            if (_nativeView != null) _nativeView.Touch -= NativeView_Touch;
        }
        catch (Exception)
        {
        }

        _nativeView = newNativeView;

        _nativeView.Touch += NativeView_Touch;
    }

    #endregion

    #region Added / Removed Handlers

    /// <summary>
    /// Adding the same handler twice makes it run twice per event, and each remove call takes out
    /// one copy.
    /// </summary>
    public void AddTapHandler(TouchManager.TapEventHandler handler)
    {
        TapHandler += handler;
    }

    public void AddDoubleTapHandler(TouchManager.DoubleTapEventHandler handler)
    {
        DoubleTapHandler += handler;
    }

    public void RemoveTapHandler(TouchManager.TapEventHandler handler)
    {
        TapHandler -= handler;
    }

    public void RemoveDoubleTapHandler(TouchManager.DoubleTapEventHandler handler)
    {
        DoubleTapHandler -= handler;
    }

    public void AddHoldHandler(TouchManager.HoldEventHandler handler)
    {
        HoldHandler += handler;
    }

    public void RemoveHoldHandler(TouchManager.HoldEventHandler handler)
    {
        HoldHandler -= handler;
    }

    public void AddTouchDownHandler(TouchManager.TouchDownEventHandler handler)
    {
        TouchDownHandler += handler;
    }

    public void RemoveTouchDownHandler(TouchManager.TouchDownEventHandler handler)
    {
        TouchDownHandler -= handler;
    }

    public void AddTouchMoveHandler(TouchManager.TouchMoveEventHandler handler)
    {
        TouchMovedHandler += handler;
    }

    public void RemoveTouchMoveHandler(TouchManager.TouchMoveEventHandler handler)
    {
        TouchMovedHandler -= handler;
    }

    public void AddTouchUpHandler(TouchManager.TouchUpEventHandler handler)
    {
        TouchUpHandler += handler;
    }

    public void RemoveTouchUpHandler(TouchManager.TouchUpEventHandler handler)
    {
        TouchUpHandler -= handler;
    }

    #endregion

    #region Triggers

    private void NativeView_Touch(object sender, global::Android.Views.View.TouchEventArgs e)
    {
        if (e?.Event == null) return;

        // ActionIndex selects the pointer this event concerns, so a second finger's PointerDown
        // reports that finger's ID and position.
        var i = e.Event.ActionIndex;
        var id = e.Event.GetPointerId(i);
        // ActionMasked strips the pointer index bits, so a second finger's press reads as
        // PointerDown.
        var action = e.Event.ActionMasked;

        var coords = new MotionEvent.PointerCoords();
        e.Event.GetPointerCoords(i, coords);

        // Scale the X and Y values to handle different screen densities
        var x = resourceProvider.FromPlatformPixels(coords.X);
        var y = resourceProvider.FromPlatformPixels(coords.Y);

        // Down and PointerDown both map to touch down, and Up and PointerUp both map to touch up;
        // other actions, such as Cancel, raise nothing. For Move only the pointer at ActionIndex
        // is reported, not the other fingers in the same event.
        switch (action)
        {
            case MotionEventActions.Down:
                OnTouchDown(new TouchContext(new Point(x, y), id));
                break;
            case MotionEventActions.Move:
                OnTouchMoved(new TouchContext(new Point(x, y), id));
                break;
            case MotionEventActions.Up:
                OnTouchUp(new TouchContext(new Point(x, y), id));
                break;
            case MotionEventActions.PointerDown:
                OnTouchDown(new TouchContext(new Point(x, y), id));
                break;
            case MotionEventActions.PointerUp:
                OnTouchUp(new TouchContext(new Point(x, y), id));
                break;
        }

        // The detector receives every event, including those just reported, so a single tap yields
        // touch down, then touch up, then a tap.
        gestureDetector.OnTouchEvent(e.Event);
    }

    public void OnTap(Point location)
    {
        if (TapHandler is null)
            return; // this command was disabled

        // The sender is the MAUI view, and the context carries only a location with no pointer ID,
        // unlike the down, move and up contexts.
        TapHandler(_view, new TouchContext(location));
    }

    public void OnDoubleTap(Point location)
    {
        if (DoubleTapHandler is null)
            return; // this command was disabled

        DoubleTapHandler(_view, new TouchContext(location));
    }

    public void OnHold(Point location)
    {
        if (HoldHandler is null)
            return; // this command was disabled

        HoldHandler(_view, new TouchContext(location));
    }

    /// <summary>
    /// Also reached for each additional finger, through PointerDown.
    /// </summary>
    public void OnTouchDown(TouchContext context)
    {
        if (TouchDownHandler is null)
            return; // this command was disabled

        TouchDownHandler(_view, context);
    }

    public void OnTouchMoved(TouchContext context)
    {
        if (TouchMovedHandler is null)
            return; // this command was disabled

        TouchMovedHandler(_view, context);
    }

    public void OnTouchUp(TouchContext context)
    {
        if (TouchUpHandler is null)
            return; // this command was disabled

        TouchUpHandler(_view, context);
    }

    #endregion
}
