/*
 * Grid whose content is built from its compiled XAML markup when constructed.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Converters;

namespace DORLALIA.Resources.Controls;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ListDateHeaderTemplate : Grid
{
	public ListDateHeaderTemplate()
	{
		InitializeComponent();
	}
}
