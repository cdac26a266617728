/*
 * Upload request kinds numbered implicitly from Invalid = 0, so inserting a member renumbers later
 * ones.
 */
namespace DORLALIA.Helpers.Enums.DeviceDB;

public enum DBUploadRequestType
{
    Invalid,
    AlertAcknowledge,
    AVLUpdate,
    ScribeDataValueUpdate,
    ShiftLogPost,
    TripCallTypeChange,
    TripCancel,
    TripDestinationChange,
    TripPriorityChange,
    TripTimestampPost,
    TripUpdate
}
