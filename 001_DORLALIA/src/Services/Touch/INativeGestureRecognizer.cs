/*
 * Declares a native gesture recognizer contract with paired add and remove methods for tap, double
 * tap, hold, touch down, touch move and touch up handlers. Each handler is typed by its own
 * TouchManager delegate. Two small interfaces expose a pointer ID and a Point location.
 */
using Microsoft.Maui.Graphics;

namespace DORLALIA.Services.Touch
{
    public interface INativeGestureRecognizer
    {
        void AddTapHandler(TouchManager.TapEventHandler handler);

        void AddDoubleTapHandler(TouchManager.DoubleTapEventHandler handler);

        void RemoveTapHandler(TouchManager.TapEventHandler handler);

        void RemoveDoubleTapHandler(TouchManager.DoubleTapEventHandler handler);

        void AddHoldHandler(TouchManager.HoldEventHandler handler);

        void RemoveHoldHandler(TouchManager.HoldEventHandler handler);

        void AddTouchDownHandler(TouchManager.TouchDownEventHandler handler);

        void RemoveTouchDownHandler(TouchManager.TouchDownEventHandler handler);

        void AddTouchMoveHandler(TouchManager.TouchMoveEventHandler handler);

        void RemoveTouchMoveHandler(TouchManager.TouchMoveEventHandler handler);

        void AddTouchUpHandler(TouchManager.TouchUpEventHandler handler);

        void RemoveTouchUpHandler(TouchManager.TouchUpEventHandler handler);
    }

    /// <summary>
    /// ITouchID and ITouchLocation keep pointer identity and position apart, so a type can
    /// implement either one or both.
    /// </summary>
    public interface ITouchID
    {
        int PointerID { get; }
    }

    public interface ITouchLocation
    {
        Point Location { get; }
    }
}
