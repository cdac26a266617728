/*
 * Attaches gesture handlers to MAUI views through a per-view INativeGestureRecognizer stored in an
 * attached bindable property. The first call for a view resolves a recognizer from App's
 * container, passing the view as the Autofac named parameter "view", and stores it on that view.
 * Every later Add or Remove call for the same view reuses that recognizer, and each method simply
 * forwards its handler to it. Tap, double-tap and hold handlers receive an ITouchLocation. Touch
 * down, move and up handlers receive the full TouchContext, including its pointer ID.
 */
using Autofac;
using Microsoft.Maui.Controls;

namespace DORLALIA.Services.Touch
{
    public static class TouchManager
    {
        #region Delegates
        /// <summary>
        /// The first three handler types see only a location; the last three get the TouchContext
        /// struct itself.
        /// </summary>
        public delegate void DoubleTapEventHandler(object sender, ITouchLocation args);
        public delegate void HoldEventHandler(object sender, ITouchLocation args);
        public delegate void TapEventHandler(object sender, ITouchLocation args);
        public delegate void TouchDownEventHandler(object sender, TouchContext args);
        public delegate void TouchMoveEventHandler(object sender, TouchContext args);
        public delegate void TouchUpEventHandler(object sender, TouchContext args);
        #endregion

        #region Bindable Properties

        /// <summary>
        /// The default is null, which is how GetOrCreateGestureRecognizer tells that a view has no
        /// recognizer yet. The value is stored per view instance, not shared across views.
        /// </summary>
        internal static readonly BindableProperty GestureRecognizerProperty =
            BindableProperty.CreateAttached("GestureRecognizer",
                                typeof(INativeGestureRecognizer),
                                typeof(TouchManager),
                                default(INativeGestureRecognizer));

        /// <summary>
        /// Returns null for a view that has never had a recognizer attached.
        /// </summary>
        internal static INativeGestureRecognizer GetGestureRecognizer(BindableObject bindable)
        {
            return (INativeGestureRecognizer)bindable.GetValue(GestureRecognizerProperty);
        }

        internal static void SetGestureRecognizer(BindableObject bindable, INativeGestureRecognizer value)
        {
            bindable.SetValue(GestureRecognizerProperty, value);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Lazily creates and caches a recognizer. For example, AddTapHandler(v) resolves a
        /// recognizer and stores it on v. A later AddHoldHandler(v) then finds it and adds to the
        /// same instance, so handlers of all kinds on one view share one recognizer.
        /// </summary>
        static INativeGestureRecognizer GetOrCreateGestureRecognizer(View view)
        {
            var recognizer = GetGestureRecognizer(view);

            if (recognizer == null)
            {
                // Autofac's NamedParameter matches by constructor parameter name, so the
                // registered implementation must take a constructor parameter called "view".
                recognizer = App.Resolve<INativeGestureRecognizer>(new NamedParameter("view", view));
                SetGestureRecognizer(view, recognizer);
            }

            return recognizer;
        }

        internal static void AddTapHandler(View view, TapEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddTapHandler(handler);
        }

        public static void AddDoubleTapHandler(View view, DoubleTapEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddDoubleTapHandler(handler);
        }

        /// <summary>
        /// Removal also goes through GetOrCreateGestureRecognizer. Removing from a view that never
        /// had handlers therefore creates a recognizer and attaches it to that view.
        /// </summary>
        internal static void RemoveTapHandler(View view, TapEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveTapHandler(handler);
        }

        public static void RemoveDoubleTapHandler(View view, DoubleTapEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveDoubleTapHandler(handler);
        }

        internal static void AddHoldHandler(View view, HoldEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddHoldHandler(handler);
        }

        internal static void RemoveHoldHandler(View view, HoldEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveHoldHandler(handler);
        }

        /// <summary>
        /// Touch down, move and up handlers are added and removed in the same way as tap handlers,
        /// each on the view's single recognizer.
        /// </summary>
        internal static void AddTouchDownHandler(View view, TouchDownEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddTouchDownHandler(handler);
        }

        internal static void RemoveTouchDownHandler(View view, TouchDownEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveTouchDownHandler(handler);
        }

        internal static void AddTouchMoveHandler(View view, TouchMoveEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddTouchMoveHandler(handler);
        }

        internal static void RemoveTouchMoveHandler(View view, TouchMoveEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveTouchMoveHandler(handler);
        }

        internal static void AddTouchUpHandler(View view, TouchUpEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.AddTouchUpHandler(handler);
        }

        internal static void RemoveTouchUpHandler(View view, TouchUpEventHandler handler)
        {
            var recognizer = GetOrCreateGestureRecognizer(view);
            recognizer.RemoveTouchUpHandler(handler);
        }
        #endregion
    }
}
