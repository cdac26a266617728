using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace DORLALIA.Platforms.Android.Services.Touch
{
    public class DrawableOnTouchListener : Java.Lang.Object, global::Android.Views.View.IOnTouchListener
    {
        public bool OnTouch(global::Android.Views.View v, MotionEvent e)
        {
            if (v is EditText editText && e.Action == MotionEventActions.Up)
            {
                // Index 2 of the compound drawables is the right-hand drawable. A release within
                // its width of the view's right edge, in the view's own coordinates, counts as a
                // tap on it.
                if (editText.GetCompoundDrawables()[2] is { } drawable && e.GetX() >= (editText.Width - drawable.Bounds.Width()))
                {
                    // Toggle visibility
                    if (editText.TransformationMethod == null)
                    {
                        editText.TransformationMethod = PasswordTransformationMethod.Instance;
                    }
                    else
                    {
                        editText.TransformationMethod = null;
                    }
                    // Returning true consumes the release, so the EditText does not also handle
                    // this tap.
                    return true;
                }
            }

            return false;
        }
    }
}
