/*
 * Eight picker choices numbered implicitly from Invalid = 0 to SelectPhoto = 7.
 */
namespace DORLALIA.Helpers.Enums;

public enum ImagePickerOption
{
    Invalid,
    SavePhoto,
    DeletePhoto,
    EditPhoto,
    ViewPhoto,
    Cancel,
    CapturePhoto,
    SelectPhoto
}
