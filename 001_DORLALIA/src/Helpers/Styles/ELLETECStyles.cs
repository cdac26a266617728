/*
 * Supplies shared Button styles as static properties. The first is a themed button whose
 * background and text colors follow its enabled state; the other two are DualButtonNormal and
 * DualButtonSelected, a flat look and a highlighted look. Each property builds a new Style on
 * every read, so callers get separate instances, and AppColors and AppDimensions values are read
 * at that moment.
 */
using Microsoft.Maui.Graphics;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Helpers.Styles
{
    public static class ELLETECStyles
    {
        /// <summary>
        /// Border color and a horizontal padding of 10 apply in every state. Background and text
        /// color are set only through visual states, so they switch between the enabled and
        /// disabled colors as IsEnabled changes.
        /// </summary>
        public static Microsoft.Maui.Controls.Style AppThemeButton =>
            new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Button))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                   new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BorderColorProperty, Value = AppColors.AppThemeButtonBorder },
                   new Microsoft.Maui.Controls.Setter { Property =  Microsoft.Maui.Controls.Button.PaddingProperty, Value = new Microsoft.Maui.Thickness(10,0,10,0) },
               

                   new Microsoft.Maui.Controls.Setter
                   {
                       Property = Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty,
                       Value = new Microsoft.Maui.Controls.VisualStateGroupList
                       {
                           new Microsoft.Maui.Controls.VisualStateGroup
                           {
                               // Normal and Disabled belong to the CommonStates group that the
                               // visual state manager drives for Button, so the group name must
                               // match for these setters to be applied.
                               Name = "CommonStates",
                               States =
                               {
                                   new Microsoft.Maui.Controls.VisualState
                               {
                                   Name = "Normal",
                                   Setters =
                                   {
                                       new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.AppThemeButtonBackground },
                                       new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppColors.AppThemeButtonText }
                                   }
                               },
                               new Microsoft.Maui.Controls.VisualState
                               {
                                   Name = "Disabled",
                                   Setters =
                                   {
                                       new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.AppThemeButtonBackgroundDisabled },
                                       new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppColors.AppThemeButtonTextDisabled }
                                   }
                               }
                               }
                           }
                       }
                   }
                }
            };


        /// <summary>
        /// Gives a flat look in which only the text shows: transparent background and border, and
        /// zero border width, corner radius, margin and padding. Font size is the default, and text
        /// uses AppText.
        /// </summary>
        public static Microsoft.Maui.Controls.Style DualButtonNormal => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Button))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = Colors.Transparent },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BorderColorProperty, Value = Colors.Transparent },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = 0 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = 0 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new Microsoft.Maui.Thickness(0, 0, 0, 0) },
               new Microsoft.Maui.Controls.Setter { Property =  Microsoft.Maui.Controls.Button.PaddingProperty, Value = new Microsoft.Maui.Thickness(0,0,0,0) },

               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.FontSizeProperty, Value = AppDimensions.DefaultFontSize },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppColors.AppText }
            }
        };

        /// <summary>
        /// This style sets only background, a larger font size and text color. Border, corner
        /// radius, margin and padding come from DualButtonNormal alone, so a button styled only
        /// with DualButtonSelected keeps the Button's own values for those.
        /// </summary>
        public static Microsoft.Maui.Controls.Style DualButtonSelected => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Button))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.DualButtonSelectedBackground },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.FontSizeProperty, Value = AppDimensions.LargeFontSize },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppColors.DualButtonSelectedText }
            }
        };
    }
}
