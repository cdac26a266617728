/*
 * Uses the same names as ButtonIconPosition, but Top and Left swap values, and so do Bottom and
 * Right.
 */
namespace DORLALIA.Helpers.Enums;

public enum IconButtonTextPosition
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
