/*
 * Three notification kinds, numbered implicitly from Invalid = 0.
 */
namespace DORLALIA.Helpers.Enums.DeviceDB;

public enum DBUploadNotificationType
{
    Invalid,
    ProcessComplete,
    ProcessFailed
}
