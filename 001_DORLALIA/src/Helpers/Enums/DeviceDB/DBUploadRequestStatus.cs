/*
 * Upload outcome codes: 0 to 6 run in sequence, and 994 to 999 form a separate block ending at
 * NothingDone.
 */
namespace DORLALIA.Helpers.Enums.DeviceDB;

public enum DBUploadRequestStatus
{
    OK = 0,
    InvalidRequest = 1,
    DeviceNotFound = 2,
    PermissionDenied = 3,
    InvalidResponse = 4,
    InternalException = 5,
    InvalidParameterValue = 6,
    Unauthorized = 994,
    Duplicate = 995,
    HttpException = 996,
    Sent = 997,
    NoConnection = 998,
    NothingDone = 999
}
