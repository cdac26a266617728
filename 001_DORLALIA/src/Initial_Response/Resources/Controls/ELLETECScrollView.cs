/*
 * A ScrollView subclass that adds nothing beyond the base constructor.
 */
using Microsoft.Maui.Platform;

namespace Initial_Response.Resources.Controls;

public class ELLETECScrollView : ScrollView
{
    public ELLETECScrollView() : base()
    {

    }
}
