/*
 * Image control whose look comes from its compiled XAML, loaded in the constructor.
 */
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Resources.Controls;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ListGroupHeaderArrow : Image
{
	public ListGroupHeaderArrow()
	{
		InitializeComponent();
	}
}
