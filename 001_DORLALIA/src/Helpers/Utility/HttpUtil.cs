using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Diagnostics;
using DORLALIA.Helpers.Notifications;
using DORLALIA.Models.Errors;
using DORLALIA.Models;

namespace DORLALIA.Helpers.Utility
{
    public class HttpUtil
    {
        public static string LastResponseErrorMessage { get; set; } = "";
        public static string LastJsonConversionErrorMessage { get; set; } = "";
        public static bool LastOperationFailed => LastResponseErrorMessage != "";
        public static bool LastJsonConversionFailed => LastJsonConversionErrorMessage != "";

        public static void ClearLastError()
        {
            LastResponseErrorMessage = "";
            LastJsonConversionErrorMessage = "";
        }

        public static bool WasJsonConversionSuccessful(string json)
        {
            // Only text that does not read as JSON counts as a failed conversion.
            try
            {
                Newtonsoft.Json.Linq.JToken.Parse(json);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                LastJsonConversionErrorMessage = json;
                return false;
            }
            LastJsonConversionErrorMessage = "";
            return true;
        }

        public static bool WasOperationSuccessful(HttpResponseMessage result)
        {
            if (result == null)
                return false;
            return result.IsSuccessStatusCode;
        }

        public static async Task<string> GetErrorMessage(HttpResponseMessage result)
        {
            if (result == null)
                return "";
            return await result.Content.ReadAsStringAsync();
        }

        public static HttpErrorModel GetLastErrorDetails()
        {
            try
            {
                if (LastResponseErrorMessage == "")
                    return new HttpErrorModel("An unknow error occurred.");

                return JsonConvert.DeserializeObject<HttpErrorModel>(LastResponseErrorMessage);
            }
            catch (Exception)
            {
                return new HttpErrorModel(LastResponseErrorMessage);
            }
        }

        public static async Task DisplayLastErrorDialog()
        {
            try
            {
                HttpErrorModel details = GetLastErrorDetails();
                await Notify.DisplayAlert($"Error: {(details.data == null ? 400 : details.data.status)}", details.message, "OK");
            }
            catch (Exception)
            {
                //  Ignore
            }
        }

        public static async Task SetLastResponseErrorMessage(HttpResponseMessage result)
        {
            LastResponseErrorMessage = await GetErrorMessage(result);
        }

        public static async Task DebugResult(HttpResponseMessage result)
        {
            string content = "";
            string headers = "";

            // Dump the response content (including the error content
            if (result.Content != null)
            {
                content = await result.Content.ReadAsStringAsync();
            }

            if (result.Headers.Any())
            {
                foreach (var header in result.Headers)
                    headers += $"\t{header.Key}: {String.Join(",", header.Value)}\r";
            }

#if DEBUG
            Debug.WriteLine(content);
            Debug.WriteLine(headers);
            Debug.WriteLine("==============================");
#endif
        }
    }
}
