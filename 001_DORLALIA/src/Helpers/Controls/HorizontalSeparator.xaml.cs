/*
 * Code-behind for a compiled-XAML BoxView; the constructor just loads its markup through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DORLALIA.Helpers.Controls
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorizontalSeparator : BoxView
    {
        public HorizontalSeparator()
        {
            // Required
            InitializeComponent();
        }
    }
}
