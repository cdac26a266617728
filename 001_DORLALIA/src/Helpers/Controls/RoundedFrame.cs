/*
 * Extends the Xamarin.Forms Frame with bindable settings for border width, an all-corners flag and
 * a RoundedFrameOptions corner choice, and exposes change events for the two corner settings. The
 * constructor clips content to the frame bounds and turns off the shadow. The change events fire
 * only when a subclass calls the protected On methods; setting the bindable properties here does
 * not call them.
 */
using System;
using DORLALIA.Helpers.Enums;
using Xamarin.Forms;

namespace DORLALIA.Helpers.Controls
{
    public class RoundedFrame :Frame
    {
        /// <summary>
        /// Defaults to 0 and binds two-way by default.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty =
           BindableProperty.Create(propertyName: "BorderWidth", returnType: typeof(double),
               declaringType: typeof(RoundedFrame), defaultValue: default(double), defaultBindingMode: BindingMode.TwoWay);

        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }


        /// <summary>
        /// AllCorners defaults to true and RoundedCorner to Rounded, so a plain frame starts fully
        /// rounded.
        /// </summary>
        public static readonly BindableProperty AllCornersProperty =
            BindableProperty.Create(propertyName: "AllCorners", returnType: typeof(bool),
                declaringType: typeof(RoundedFrame), defaultValue: true, defaultBindingMode: BindingMode.TwoWay);

        public bool AllCorners
        {
            get { return (bool)GetValue(AllCornersProperty); }
            set { SetValue(AllCornersProperty, value); }
        }

        public static readonly BindableProperty RoundedCornerProperty =
            BindableProperty.Create(propertyName: "RoundedCorner", returnType: typeof(RoundedFrameOptions),
                declaringType: typeof(RoundedFrame), defaultValue: RoundedFrameOptions.Rounded, defaultBindingMode: BindingMode.TwoWay);

        public RoundedFrameOptions RoundedCorner
        {
            get { return (RoundedFrameOptions)GetValue(RoundedCornerProperty); }
            set { SetValue(RoundedCornerProperty, value); }
        }

        public event EventHandler RoundedCornerChanged;
        protected virtual void OnRoundedCornerChanged(EventArgs e)
        {
            RoundedCornerChanged?.Invoke(this, e);
        }

        public event EventHandler AllCornersChanged;
        protected virtual void OnAllCornersChanged(EventArgs e)
        {
            AllCornersChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Clipping keeps child content from drawing past the frame's edges.
        /// </summary>
        public RoundedFrame()
        {
            this.IsClippedToBounds = true;
            this.HasShadow = false;
        }
    }
}
