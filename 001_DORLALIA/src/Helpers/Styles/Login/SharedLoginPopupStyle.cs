/*
 * Adds a NameEntry style on top of the shared login popup styles; it is registered after the five
 * keys that the base constructor adds.
 */
using Xamarin.Forms;

namespace DORLALIA.Helpers.Styles.Login
{
    public class SharedLoginPopupStyle : LoginPopupStyle
    {
        public SharedLoginPopupStyle() : base()
        {
            Add("NameEntry", NameEntry);
        }

        #region Styles
        public Style NameEntry
        {
            get
            {
                // Unlike the password and code entries, this style sets no masking and no
                // placeholder text, so typed text is shown and any placeholder must come from the
                // view. The keyboard has capitalisation, spell checking and suggestions switched
                // off.
                return new Style(typeof(DORLALIA.Helpers.Controls.ELLETECEntry))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                        new Setter { Property = Entry.TextColorProperty, Value = Color.Black },
                        new Setter { Property = Entry.PlaceholderColorProperty, Value = AppColors.Placeholder },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                        new Setter { Property = InputView.KeyboardProperty, Value = Keyboard.Create(KeyboardFlags.None) }
                    }
                };
            }
        }
        #endregion
    }
}
