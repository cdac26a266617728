/*
 * Extends the login popup styles with a masked password field. The base constructor registers the
 * five shared keys first, and then this class adds the PasswordEntry key.
 */
using DORLALIA.Helpers.Controls;
using Xamarin.Forms;
using DORLALIA.Helpers.AppResources;

namespace DORLALIA.Helpers.Styles.Login
{
    public class PasswordEntryPopupStyle : LoginPopupStyle
    {
        public PasswordEntryPopupStyle() : base()
        {
            Add("PasswordEntry", PasswordEntry);
        }

        #region Styles
        public Style PasswordEntry
        {
            get
            {
                // IsPassword masks the typed characters, and the placeholder text comes from
                // R.Password. KeyboardFlags.None turns off auto-capitalisation, spell checking and
                // suggestions, so the keyboard does not change or suggest the password.
                return new Style(typeof(ELLETECEntry))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                        new Setter { Property = Entry.TextColorProperty, Value = Color.Black },
                        new Setter { Property = Entry.PlaceholderColorProperty, Value = AppColors.Placeholder },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                        new Setter { Property = Entry.IsPasswordProperty, Value = true },
                        new Setter { Property = Entry.PlaceholderProperty, Value = R.Password },
                        new Setter { Property = InputView.KeyboardProperty, Value = Keyboard.Create(KeyboardFlags.None) }
                    }
                };
            }
        }
        #endregion
    }
}
