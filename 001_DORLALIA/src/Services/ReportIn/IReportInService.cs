/*
 * Declares ReportInItem uploads, with and without a token, each returning a bool result.
 */
using DORLALIA.DeviceSQL.Entities;

namespace DORLALIA.Services.ReportIn
{
    public interface IReportInService
    {
        public Task<bool> UploadReportInItem(ReportInItem item);

        public Task<bool> UploadReportInItemNoToken(ReportInItem item);
    }
}
