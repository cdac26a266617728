using DORLALIA.Models;

namespace DORLALIA.ViewModels;

/// <summary>
/// Base of the view models: the same change notification as the models.
/// </summary>
public class PropertyChangedViewModel : PropertyChangedModel
{
}
