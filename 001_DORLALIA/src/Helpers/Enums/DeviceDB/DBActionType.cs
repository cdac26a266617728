/*
 * Has only one member, Invalid = 0, which is also the default value.
 */
namespace DORLALIA.Helpers.Enums.DeviceDB;

public enum DBActionType
{
    Invalid = 0
}
