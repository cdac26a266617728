/*
 * Save outcomes numbered implicitly from Invalid = 0 to UploadFailedSaveFailed = 8.
 */
namespace DORLALIA.Helpers.Enums;

public enum SaveStatus
{
    Invalid,
    Failed,
    GeneralException,
    LocalSaveException,
    FailedToSave,
    SavedToCache,
    Uploaded,
    UploadFailedSavedToCache,
    UploadFailedSaveFailed,

}
