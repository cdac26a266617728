/*
 * Flow selector with explicit values Old = 0 and New = 1, the same as LoginFlowType.
 */
namespace DORLALIA.Helpers.Enums;

public enum AuthFlowType
{
    Old = 0,
    New = 1,
}
