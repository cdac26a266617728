/*
 * Declares upload state flags, a count of remaining items, a start call and a per-item upload that
 * returns a bool.
 */
namespace DORLALIA.Services.AutoUpload;

public interface IAutoUploadService
{
    #region Properties

    int ItemsRemainingToUpload { get; set; }
    bool UploadInProgress { get; set; }
    bool IsUploadingBatch { get; set; }

    #endregion

    #region Methods

    void StartUpload();
    Task<bool> UploadItem(DORLALIA.DeviceSQL.Entities.ReportInItem item);

    #endregion
}
