/*
 * Turns Android GestureDetector callbacks into calls on the owning NativeGestureRecognizer. Long
 * press, single tap up and double tap each convert the event position from pixels to
 * device-independent units through the recognizer's resource provider, then pass it on. The other
 * callbacks do nothing, and every callback that returns a value returns false.
 */
using Android.Views;

namespace DORLALIA.Platforms.Android.Services.Touch;

public class GestureListener(NativeGestureRecognizer recognizer)
    : Java.Lang.Object, GestureDetector.IOnGestureListener, GestureDetector.IOnDoubleTapListener
{
    public bool OnDown(MotionEvent? e)
        => false;

    public void OnLongPress(MotionEvent? e)
    {
        var x = recognizer.resourceProvider.FromPlatformPixels(e.GetX());
        var y = recognizer.resourceProvider.FromPlatformPixels(e.GetY());
        recognizer.OnHold(new Microsoft.Maui.Graphics.Point(x, y));
    }

    public bool OnScroll(MotionEvent? e1, MotionEvent? e2, float distanceX, float distanceY)
        => false;

    public void OnShowPress(MotionEvent? e) { }

    /// <summary>
    /// This fires for the first tap of a double tap too, because OnSingleTapConfirmed is not used,
    /// so a double tap reports a tap and then a double tap.
    /// </summary>
    public bool OnSingleTapUp(MotionEvent? e)
    {
        var x = recognizer.resourceProvider.FromPlatformPixels(e.GetX());
        var y = recognizer.resourceProvider.FromPlatformPixels(e.GetY());
        recognizer.OnTap(new Microsoft.Maui.Graphics.Point(x, y));
        return false;
    }

    public bool OnFling(MotionEvent? e1, MotionEvent? e2, float velocityX, float velocityY)
        => false;

    /// <summary>
    /// Called when the second tap goes down.
    /// </summary>
    public bool OnDoubleTap(MotionEvent? e)
    {
        var x = recognizer.resourceProvider.FromPlatformPixels(e.GetX());
        var y = recognizer.resourceProvider.FromPlatformPixels(e.GetY());
        recognizer.OnDoubleTap(new Microsoft.Maui.Graphics.Point(x, y));
        return false;
    }

    public bool OnDoubleTapEvent(MotionEvent? e)
        => false;

    public bool OnSingleTapConfirmed(MotionEvent? e)
        => false;
}
