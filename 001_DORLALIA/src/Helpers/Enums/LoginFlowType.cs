/*
 * Flow values 0 and 1, with the same names and numbers as AuthFlowType.
 */
namespace DORLALIA.Helpers.Enums;

public enum LoginFlowType
{
    Old = 0,
    New = 1,
}
