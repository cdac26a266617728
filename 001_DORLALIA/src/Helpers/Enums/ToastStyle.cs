/*
 * Toast severities numbered implicitly from Information = 0 to Error = 2.
 */
namespace DORLALIA.Helpers.Enums;

public enum ToastStyle
{
	Information,
	Warning,
	Error
}
