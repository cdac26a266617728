/*
 * Uploads a ReportInItem record by encoding its fields as query parameters on the open check-in
 * endpoint and POSTing with no body. Both methods build the same URL with a requester holding the
 * item's client code and an empty access token, and differ only in the method name written to the
 * error log. scanTime, locationID and isIn=true are always added, while the optional person fields
 * are added only when not empty. Each returns true only for a success status; a null response or
 * an exception is logged and gives false.
 */
using System;
using System.Threading.Tasks;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Extensions;

namespace DORLALIA.Services.ReportIn
{
    public class ReportInService : BaseService, IReportInService
    {        
        public async Task<bool> UploadReportInItem(DORLALIA.DeviceSQL.Entities.ReportInItem item)
        {
            var success = true;
            var requester = new HttpRequester(item.ClientCode, string.Empty);
            // Empty optional fields are left off the query, so the server receives only the values
            // the item actually holds.
            var url = ServiceEndpointUrls.AddCheckInOpen.SetParamIfNotEmpty("personId", item.BadgeID).SetParam("scanTime", item.ScanTime).SetParamIfNotEmpty("badgeId", item.BadgeID).SetParam("locationID", item.LocationID).SetParam("isIn", true).SetParamIfNotEmpty("fName", item.FName).SetParamIfNotEmpty("lName", item.LName).SetParamIfNotEmpty("organization", item.Organization).SetParamIfNotEmpty("mobilePhone", item.MobilePhone).SetParamIfNotEmpty("supervisor", item.Supervisor).SetParamIfNotEmpty("email", item.Email).GetURL();
            try
            {
                var result = await requester.PostAsync(url, null);
                // A null response is logged with the client code and the full URL, which carries
                // the person fields, before returning false.
                if (result == null)
                {
                    var details = "POST FAILED: Client Code: " + item.ClientCode + ", URL: " + url;
                    success = false;
                    Helpers.ErrorLog.ErrLog.Log("ReportInService", "UploadReportInItem", details);
                }
                else
                {
                    success = result.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ReportInService", "UploadReportInItem", ex);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Same upload as UploadReportInItem, logged under this method's own name.
        /// </summary>
        public async Task<bool> UploadReportInItemNoToken(DORLALIA.DeviceSQL.Entities.ReportInItem item)
        {
            var success = true;
            var requester = new HttpRequester(item.ClientCode, string.Empty);
            var url = ServiceEndpointUrls.AddCheckInOpen.SetParamIfNotEmpty("personId", item.BadgeID).SetParam("scanTime", item.ScanTime).SetParamIfNotEmpty("badgeId", item.BadgeID).SetParam("locationID", item.LocationID).SetParam("isIn", true).SetParamIfNotEmpty("fName", item.FName).SetParamIfNotEmpty("lName", item.LName).SetParamIfNotEmpty("organization", item.Organization).SetParamIfNotEmpty("mobilePhone", item.MobilePhone).SetParamIfNotEmpty("supervisor", item.Supervisor).SetParamIfNotEmpty("email", item.Email).GetURL();
            try
            {
                var result = await requester.PostAsync(url, null);
                if (result == null)
                {
                    var details = "POST FAILED: Client Code: " + item.ClientCode + ", URL: " + url;
                    success = false;
                    Helpers.ErrorLog.ErrLog.Log("ReportInService", "UploadReportInItemNoToken", details);
                }
                else
                {
                    success = result.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log("ReportInService", "UploadReportInItemNoToken", ex);
                success = false;
            }
            return success;
        }

    }
}
