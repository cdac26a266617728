using Newtonsoft.Json;
using DORLALIA.Helpers.ErrorLog;

namespace DORLALIA.Services
{
    /// <summary>
    /// This is a standard return response model that we will typically return from all of our API calls.
    /// </summary>
    public class ResultObject
    {
        #region Properties

        public Guid? HeaderID { get; set; }

        public bool Success { get; set; } /* Contains true if all went well, otherwise false */
        public string ErrorMessage { get; set; }  /* Contains a message that explains an error, may be friendly to display */
        /// <summary>
        /// HasErrors looks only at ErrorMessage, so a result with Success false and no message
        /// reports no errors.
        /// </summary>
        public virtual bool HasErrors => !string.IsNullOrEmpty(ErrorMessage);

        public object Data { get; set; } /* return typed objects in this member by casting them as an object */

        #endregion

        #region Construction

        public ResultObject() { }

        /// <summary>
        /// Wrapping data this way always marks the result as successful.
        /// </summary>
        public ResultObject(object data)
        {
            Success = true;
            ErrorMessage = null;
            Data = data;
        }

        public ResultObject(bool success, string errorMessage, object data = null)
        {
            Success = success;
            ErrorMessage = errorMessage;
            Data = data;
        }

        #endregion

        /// <summary>
        /// Converts Data through its string form. Null Data gives default(T), and a conversion
        /// error is logged and also gives default(T).
        /// </summary>
        public T GetData<T>()
        {
            T responseData;

            try
            {
                if (Data != null)
                {
                    responseData = JsonConvert.DeserializeObject<T>(Data.ToString());
                }
                else
                {
                    responseData = default(T);
                }
            }
            catch (Exception e)
            {
                responseData = default(T);
                ErrLog.Log(e, "ResultObject.cs", "GetData");
            }

            return responseData;
        }
    }
}
