/*
 * Extends the Xamarin.Forms Entry with bindable settings for a bottom border colour, Android
 * padding removal and autocorrection. It also adds plain properties for an image, a next element
 * and related flags, plus a Submit event. The constructor applies the shared entry font size and
 * resets the border colour to Color.Default, which replaces the light grey declared as the
 * property default. Only the bindable properties raise change notifications; the plain ones do
 * not. Callers raise Submit through OnSubmit.
 */
using System;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Styles.Base;
using Xamarin.Forms;

namespace DORLALIA.Helpers.Controls
{
    public class ELLETECEntry : Entry
    {
        public ELLETECEntry()
        {
            this.BottomBorderColor = Xamarin.Forms.Color.Default;
            this.FontSize = DORLALIA.Helpers.Styles.Base.BaseDimensions.EntryFontSize;
        }

        public Color BottomBorderColor
        {
            get { return (Color)GetValue(BottomBorderColorProperty); }
            set { SetValue(BottomBorderColorProperty, value); }
        }

        public Image Image { get; set; }

        public VisualElement NextElement { get; set; }

        public bool ShouldGo { get; set; }

        public bool HideBottomLine { get; set; }

        public bool RemoveAndroidPadding
        {
            get { return (bool)GetValue(RemoveAndroidPaddingProperty); }
            set { SetValue(RemoveAndroidPaddingProperty, value); }
        }

        public bool DisableAutocorrection
        {
            get { return (bool)GetValue(DisableAutocorrectionProperty); }
            set { SetValue(DisableAutocorrectionProperty, value); }
        }


        /// <summary>
        /// Defaults to true and binds two-way unless a binding says otherwise.
        /// </summary>
        public static readonly BindableProperty RemoveAndroidPaddingProperty =
            BindableProperty.Create(propertyName: "RemoveAndroidPadding", returnType: typeof(bool),
                declaringType: typeof(ELLETECEntry), defaultValue: true, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DisableAutocorrectionProperty =
            BindableProperty.Create(propertyName: "DisableAutocorrection", returnType: typeof(bool),
                declaringType: typeof(ELLETECEntry), defaultValue: false, defaultBindingMode: BindingMode.TwoWay);

        public string RightEntryImagePath { get; set; }

        public static readonly BindableProperty BottomBorderColorProperty =
            BindableProperty.Create(propertyName: "BottomBorderColor", returnType: typeof(Color),
                declaringType: typeof(ELLETECEntry), defaultValue: Color.FromHex("#e6e6e6"), defaultBindingMode: BindingMode.TwoWay);

        public event EventHandler Submit;

        /// <summary>
        /// Invokes Submit with empty arguments; nothing happens when no handler is attached.
        /// </summary>
        public void OnSubmit()
        {
            Submit?.Invoke(this, EventArgs.Empty);
        }
    }
}
