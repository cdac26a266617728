/*
 * Icon placement with the same names as IconButtonTextPosition but a different order, so the
 * numbers differ.
 */
namespace DORLALIA.Helpers.Enums;

public enum ButtonIconPosition
{
    None,
    Left,
    Top,
    Right,
    Bottom
}
