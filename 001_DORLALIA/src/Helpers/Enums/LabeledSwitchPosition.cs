/*
 * Two label sides for a switch; Left = 0 is the default.
 */
namespace DORLALIA.Helpers.Enums;

public enum LabeledSwitchPosition
{
    Left,
    Right
}
