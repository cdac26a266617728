/*
 * Builds the shared look of the login popups: a rounded framed panel, a vertical stack for entry
 * fields, a horizontal row for buttons, and Cancel and Continue buttons. The constructor registers
 * each style under a string key through the base class Add method. Subclasses call this
 * constructor first and then add their own entry style, so all five keys exist before any derived
 * key. Each style property creates a new Style object every time it is read, and the constructor
 * reads each one once.
 */
using Xamarin.Forms;
using DORLALIA.Helpers.Styles.Base;
using DORLALIA.Helpers.Styles;
using DORLALIA.Helpers.AppResources;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Controls;

namespace DORLALIA.Helpers.Styles.Login
{
    public class LoginPopupStyle : BasePopupStyle
    {
        //
        // -- Constructor
        //
        #region Constructor
        public LoginPopupStyle() : base()
        {
            // Reading each property here fixes its style values, including the localized button
            // captions, at construction time.
            Add("DisplayFrame", DisplayFrame);
            Add("EntryLayout", EntryLayout);
            Add("ButtonLayout", ButtonLayout);
            Add("CancelButton", CancelButton);
            Add("ContinueButton", ContinueButton);
        }
        #endregion

        //
        // -- Properties
        //
        #region Properties
        public Style DisplayFrame
        {
            get
            {
                // Clipping to bounds cuts children to the 20-unit rounded corners. With padding at
                // zero the content reaches the border, and the 20-unit left and right margin keeps
                // the frame off the screen edges.
                return new Style(typeof(RoundedFrame))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppColors.AppBackground },
                        new Setter { Property = Layout.IsClippedToBoundsProperty, Value = true },
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                        new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                        new Setter { Property = Frame.CornerRadiusProperty, Value = 20 },
                        new Setter { Property = RoundedFrame.BorderWidthProperty, Value = 2 },
                        new Setter { Property = Frame.BorderColorProperty, Value = Color.Black },
                        new Setter { Property = Layout.PaddingProperty, Value = BaseDimensions.ZeroPadding },
                        new Setter { Property = View.MarginProperty, Value = new Thickness(20, 0, 20, 0) }
                    }
                };
            }
        }

        public Style EntryLayout
        {
            get
            {
                // Stacks entries vertically with 20 units between them and uses the popup
                // background colour, so the stack blends with the frame.
                return new Style(typeof(StackLayout))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Vertical },
                        new Setter { Property = StackLayout.SpacingProperty, Value = 20 },
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                        new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppColors.AppBackground },
                        new Setter { Property = View.MarginProperty, Value = new Thickness(20, 15, 20, 20) }
                    }
                };
            }
        }

        public Style ButtonLayout
        {
            get
            {
                // Places buttons side by side with 5 units between them. FillAndExpand makes the
                // row as wide as its parent, which gives the buttons room to move apart, and End
                // keeps the row at the bottom of its space.
                return new Style(typeof(StackLayout))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = StackLayout.OrientationProperty, Value = StackOrientation.Horizontal },
                        new Setter { Property = StackLayout.SpacingProperty, Value = 5 },
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                        new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End },
                    }
                };
            }
        }

        public Style CancelButton
        {
            get
            {
                // StartAndExpand pushes this button to the left end of the horizontal button row,
                // opposite the Continue button. Its caption comes from R.Button_Cancel through the
                // style, so a view using this style needs no Text of its own.
                return new Style(typeof(Button))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand },
                        new Setter { Property = Button.CornerRadiusProperty, Value = 10 },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White },
                        new Setter { Property = Button.BorderWidthProperty, Value = 1 },
                        new Setter { Property = Button.BorderColorProperty, Value = Color.FromHex("#e0e0e0") },
                        new Setter { Property = Button.FontFamilyProperty, Value = AppConstants.FontSans },
                        new Setter { Property = Button.TextColorProperty, Value = AppColors.AppThemeColor },
                        new Setter { Property = Button.TextProperty, Value = R.Button_Cancel },
                        new Setter { Property = VisualElement.WidthRequestProperty, Value = 125 }
                    }
                };
            }
        }

        public Style ContinueButton
        {
            get
            {
                // EndAndExpand puts this button at the right end of the row. The border colour
                // equals the background colour, so the 1-unit border is invisible while both
                // buttons keep the same outer size. The fixed 125-unit width matches the Cancel
                // button.
                return new Style(typeof(Button))
                {
                    ApplyToDerivedTypes = true,
                    Setters =
                    {
                        new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand },
                        new Setter { Property = Button.CornerRadiusProperty, Value = 10 },
                        new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppColors.DefaultButtonColor },
                        new Setter { Property = Button.FontFamilyProperty, Value = AppConstants.FontSans },
                        new Setter { Property = Button.TextColorProperty, Value = AppColors.DefaultButtonText },
                        new Setter { Property = Button.TextProperty, Value = R.Button_Continue },
                        new Setter { Property = Button.BorderWidthProperty, Value = 1 },
                        new Setter { Property = Button.BorderColorProperty, Value = AppColors.DefaultButtonColor },
                        new Setter { Property = VisualElement.WidthRequestProperty, Value = 125 }
                    }
                };
            }
        }
        #endregion
    }
}
