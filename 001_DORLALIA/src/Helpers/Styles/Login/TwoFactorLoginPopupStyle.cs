/*
 * Adds a CodeEntry style for the access code to the shared login popup styles, after the base
 * constructor has registered its five keys.
 */
using DORLALIA.Helpers.AppResources;
using Xamarin.Forms;

namespace DORLALIA.Helpers.Styles.Login
{
    public class TwoFactorLoginPopupStyle : LoginPopupStyle
    {
        public TwoFactorLoginPopupStyle() : base()
        {
            Add("CodeEntry", CodeEntry);
        }

        #region Styles
        public Style CodeEntry
        {
            get
            {
                // Keyboard.Numeric shows a digit keyboard for the code, and IsPassword hides the
                // typed digits. The placeholder text is taken from R.AccessCode when this getter
                // runs, and the entry fills the width of its stack like the other entry styles.
                return new Style(typeof(DORLALIA.Helpers.Controls.ELLETECEntry))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                        new Setter { Property = Entry.TextColorProperty, Value = Color.Black },
                        new Setter { Property = Entry.PlaceholderColorProperty, Value = AppColors.Placeholder },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                        new Setter { Property = Entry.IsPasswordProperty, Value = true },
                        new Setter { Property = Entry.PlaceholderProperty, Value = R.AccessCode },
                        new Setter { Property = InputView.KeyboardProperty, Value = Keyboard.Numeric }
                    }
                };
            }
        }
        #endregion
    }
}
