/*
 * Picker actions separate from ImagePickerOption, numbered implicitly from None = 0.
 */
namespace DORLALIA.Helpers.Enums;

public enum ImagePickerOptions
{
    None,
    TakePhoto,
    PickImage,
    RemoveImage
}
