/*
 * Builds the styles for a popup: an absolute layout filling the screen, a header grid with icon,
 * title and tool areas, a content area, an inner content panel and a footer, and registers them in
 * this resource dictionary. Each style comes from an expression-bodied property, so every read
 * creates a fresh Style object. The constructor reads each property once and stores that instance
 * under a key equal to the property name, so a lookup by key returns the constructor's copy, not
 * one from a later property read. Sizes, bounds and colors come from BaseDimensions,
 * BasePopupDimensions and AppColors at the moment a style is built.
 */
using Microsoft.Maui.Graphics;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Styles.Base;

namespace DORLALIA.Helpers.Styles
{
    /// <summary>
    /// Being a ResourceDictionary itself, an instance can be merged into another resource set, and
    /// its entries are then resolved by their string keys.
    /// </summary>
    public class BasePopupStyle : Microsoft.Maui.Controls.ResourceDictionary
    {
        /// <summary>
        /// Requests the full screen height and width from BaseDimensions. These values are read
        /// when the style is built, so if they change later, the entry stored by the constructor
        /// keeps the old ones.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupLayout => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.AbsoluteLayout))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = BaseDimensions.ScreenHeight },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = BaseDimensions.ScreenWidth },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand }
            }
        };

        /// <summary>
        /// With WidthProportional, only the width in HeaderBounds is read as a fraction of the
        /// parent layout's width (1 means full width). X, Y and height stay in device-independent
        /// units. HeightRequest also carries HeaderHeight, and row spacing is zero so stacked rows
        /// leave no gaps.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeader => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Grid))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = BaseDimensions.ZeroMargin },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.RowSpacingProperty, Value = 0 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.NavBarBackground },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = BasePopupDimensions.HeaderHeight },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, Value = Microsoft.Maui.Layouts.AbsoluteLayoutFlags.WidthProportional },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, Value = BasePopupDimensions.HeaderBounds }
            }
        };

        /// <summary>
        /// The app icon sits in row 0, column 0 of the header grid and is vertically centered. Its
        /// 5-unit left inset matches the tool wrapper's 5-unit right inset at column 2.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderAppIcon => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Image))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new Microsoft.Maui.Thickness(5,0,0,0) },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.ColumnProperty, Value = 0 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.RowProperty, Value = 0 }
            }
        };

        /// <summary>
        /// The wrapper starts at column 0 and spans three columns. In a three-column header it
        /// therefore covers the same cells as the icon (column 0) and the tool wrapper (column 2),
        /// so the centered title centers on the whole header width rather than on the middle column
        /// alone. Zero margin and padding keep that span exact.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderTitleWrapper => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.StackLayout))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.StackLayout.OrientationProperty, Value = Microsoft.Maui.Controls.StackOrientation.Horizontal },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = BaseDimensions.ZeroMargin },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Layout.PaddingProperty, Value = BaseDimensions.ZeroPadding },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.ColumnProperty, Value = 0 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.ColumnSpanProperty, Value = 3 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.RowProperty, Value = 0 }
            }
        };

        /// <summary>
        /// The title is centered both ways inside the wrapper at size 18 in NavBarText color. Text
        /// wider than the space is cut at the end with an ellipsis instead of wrapping into the
        /// fixed-height header.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderTitle => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Label))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.VerticalTextAlignmentProperty, Value = Microsoft.Maui.TextAlignment.Center },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = Microsoft.Maui.TextAlignment.Center },               
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = AppColors.NavBarText },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 18 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = BaseDimensions.ZeroMargin },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = Microsoft.Maui.LineBreakMode.TailTruncation },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand }
            }
        };

        /// <summary>
        /// The transparent background lets the header color show through. The button is as tall as
        /// the header and has no padding, so its image can use the whole button area.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderTitleButton => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.ImageButton))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = Colors.Transparent },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = BasePopupDimensions.HeaderHeight },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.ImageButton.PaddingProperty, Value = BaseDimensions.ZeroPadding }
            }
        };

        /// <summary>
        /// Lays tool buttons out left to right in column 2. EndAndExpand pushes them to the end of
        /// the available space, so they line up against the right edge, 5 units in.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderToolWrapper => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.StackLayout))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.StackLayout.OrientationProperty, Value = Microsoft.Maui.Controls.StackOrientation.Horizontal },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.EndAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new Microsoft.Maui.Thickness(0,0,5,0) },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.ColumnProperty, Value = 2 },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Grid.RowProperty, Value = 0 }
            }
        };

        /// <summary>
        /// Tool buttons share the header height but keep 5 units of padding on every side, so the
        /// image is drawn in a box 10 units narrower and shorter than the button. With a header
        /// height of 50, that box would be 40 tall.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupHeaderToolButton => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.ImageButton))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = Colors.Transparent },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = BasePopupDimensions.HeaderHeight },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.ImageButton.PaddingProperty, Value = new Microsoft.Maui.Thickness(5,5,5,5) }
            }
        };


        /// <summary>
        /// The content area is filled with AppBackground and has 1 unit of padding all round. Like
        /// the header, it is placed with a proportional width, using ContentNoFooterBounds. No
        /// style in this dictionary places content relative to the footer.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupContent => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.AbsoluteLayout))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.AppBackground },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Layout.PaddingProperty, Value = new Microsoft.Maui.Thickness(1,1,1,1) },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, Value = Microsoft.Maui.Layouts.AbsoluteLayoutFlags.WidthProportional },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, Value = BasePopupDimensions.ContentNoFooterBounds }
            }
        };



        /// <summary>
        /// Unlike the other styles, this one leaves ApplyToDerivedTypes at its default of false, so
        /// it applies only to elements whose type is exactly AbsoluteLayout, not to subclasses. It
        /// fills horizontally with NavBarBackground and no margin or padding, and it sets no bounds
        /// or height.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupTitleLayout => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.AbsoluteLayout))
        {
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = BaseDimensions.ZeroMargin },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Layout.PaddingProperty, Value = BaseDimensions.ZeroPadding },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },  
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.NavBarBackground }

            }
        };

        /// <summary>
        /// With LayoutFlags All, every value in ContentPanelBounds is proportional. Width and
        /// height are fractions of the parent, and X and Y place the panel across the leftover
        /// space, so bounds of 0.5, 0.5, 0.8, 0.8 would center a panel at 80% of each dimension.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupContentPanel => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.AbsoluteLayout))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.FillAndExpand },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, Value = Microsoft.Maui.Layouts.AbsoluteLayoutFlags.All },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, Value = BasePopupDimensions.ContentPanelBounds }
            }
        };

        /// <summary>
        /// The footer mirrors the header: NavBarBackground, zero margin, FooterHeight as its height
        /// request, and FooterBounds with only the width proportional. Unlike the header, it sets
        /// no row spacing.
        /// </summary>
        public Microsoft.Maui.Controls.Style PopupFooter => new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Grid))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.View.MarginProperty, Value = BaseDimensions.ZeroMargin },  
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppColors.NavBarBackground },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = BasePopupDimensions.FooterHeight },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutFlagsProperty, Value = Microsoft.Maui.Layouts.AbsoluteLayoutFlags.WidthProportional },
               new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.AbsoluteLayout.LayoutBoundsProperty, Value = BasePopupDimensions.FooterBounds }
            }
        };

        /// <summary>
        /// Each Add reads a property once, which builds a new Style, and stores it under a key
        /// equal to the property name. Adding a key that is already present throws, so keys must
        /// stay distinct. A new style is only reachable by key if it has both a property and an Add
        /// call here.
        /// </summary>
        public BasePopupStyle()
        {
            Add("PopupLayout", this.PopupLayout);
            Add("PopupHeader", this.PopupHeader);
            Add("PopupHeaderAppIcon", this.PopupHeaderAppIcon);
            Add("PopupHeaderTitleWrapper", this.PopupHeaderTitleWrapper);
            Add("PopupHeaderTitle", this.PopupHeaderTitle);
            Add("PopupHeaderTitleButton", this.PopupHeaderTitleButton);
            Add("PopupHeaderToolWrapper", this.PopupHeaderToolWrapper);
            Add("PopupHeaderToolButton", this.PopupHeaderToolButton);
            Add("PopupTitleLayout", this.PopupTitleLayout);
            Add("PopupContent", this.PopupContent);
            Add("PopupContentPanel", this.PopupContentPanel);
            Add("PopupFooter", this.PopupFooter);
        }
    }
}
