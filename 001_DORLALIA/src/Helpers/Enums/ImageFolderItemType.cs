/*
 * Folder listing item kinds, numbered implicitly from Invalid = 0 to Image = 2.
 */
namespace DORLALIA.Helpers.Enums;

public enum ImageFolderItemType
{
    Invalid,
    Folder,
    Image
}
