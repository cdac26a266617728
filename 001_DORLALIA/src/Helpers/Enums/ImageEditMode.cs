/*
 * Image editing modes numbered implicitly from None = 0 to Paint = 3.
 */
namespace DORLALIA.Helpers.Enums;

public enum ImageEditMode
{
    None,
    Icon,
    Text,
    Paint
}
