/*
 * Sends JSON HTTP requests that carry a bearer token, a client code header and a client interface
 * header. The token and client code come from constructor arguments or App statics. Init, the
 * setters, or an InitHttpRequesterCommand from the shared messenger can replace them later. Each
 * call builds a fresh message through GetRequest and sends it on one shared HttpClient. A 401 from
 * any call schedules App.Logout three seconds later without awaiting it. Other failures are logged
 * and become a 417 response, null or default(T), depending on the method. Typed GET and POST
 * either read the whole body as a ResultObject or unwrap its Data through
 * DeserializeResponseAsync.
 */
using Newtonsoft.Json;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.ErrorLog;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace DORLALIA.Services
{
    public class HttpRequester : IHttpRequester
    {
        #region Properties

        /// <summary>
        /// One client per requester is reused for every call, so the Accept header set in the
        /// constructor applies to all requests.
        /// </summary>
        private HttpClient _client;
        private string _accessToken = string.Empty;
        private string _clientCode = string.Empty;
        /// <summary>
        /// Expression-bodied, so AppMessenger.Shared is read on each use rather than captured once.
        /// </summary>
        private IAppMessenger _messenger => AppMessenger.Shared;
        #endregion

        public HttpRequester(string clientCode = null, string accessToken = null)
        {
            // A null or empty argument falls back to App.AccessToken as it stands right now. Later
            // changes to App.AccessToken reach this requester only through Init, SetAccessToken or
            // the messenger command.
            _accessToken = (string.IsNullOrEmpty(accessToken)) ? App.AccessToken : accessToken;
            _clientCode = (string.IsNullOrEmpty(clientCode)) ? App.ClientCode : clientCode;

            // Every InitHttpRequesterCommand overwrites both values together, whatever the command
            // holds.
            _messenger.Register<InitHttpRequesterCommand>(this, (r, c) =>
            {
                _clientCode = c.ClientCode;
                _accessToken = c.AccessToken;
            });

            _client = new HttpClient();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Parameter order is token first, then client code, which is the reverse of the
        /// constructor's order.
        /// </summary>
        public void Init(string accessToken, string clientCode)
        {
            _accessToken = accessToken;
            _clientCode = clientCode;
        }

        public void SetAccessToken(string accessToken)
        {
            _accessToken = accessToken;
        }

        public void SetClientCode(string clientCode)
        {
            _clientCode = clientCode;
        }

        /// <summary>
        /// Headers are read from the fields when the message is built, so a token change affects
        /// only requests built afterwards. When data is null, no body is attached. Otherwise data
        /// is serialized with Json.NET as UTF-8 application/json.
        /// </summary>
        private HttpRequestMessage GetRequest(HttpMethod method, string url, object data = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, url);

            request.Headers.Add("Authorization", "Bearer " + _accessToken);
            request.Headers.Add(Helpers.Constants.AppConstants.ClientCodeHeader, _clientCode);
            request.Headers.Add(Helpers.Constants.AppConstants.ClientInterfaceHeader, Helpers.Constants.AppConstants.ClientInterfaceHeaderValue);
            if(data != null)
            {
                var serializedInfo = JsonConvert.SerializeObject(data);
                request.Content = new StringContent(serializedInfo, Encoding.UTF8, "application/json");
            }

            return request;
        }

        /// <summary>
        /// Because this is async void, it returns to the caller at the Task.Delay. The HTTP method
        /// therefore hands back its result before the logout runs, and callers cannot await the
        /// logout or see its exceptions.
        /// </summary>
        private async void PerformDelayedLogout()
        {
            await Task.Delay(3000);
            await App.Logout();
        }

        /// <summary>
        /// Send a delete request to the specified Uri as an asynchronous operation.
        /// </summary>
        public async Task<HttpResponseMessage> DeleteAsync(string url, object data = null)
        {
            // A blank response has a status of 200 OK. It is returned as is only if neither
            // SendAsync nor the catch blocks replace its values.
            var response = new HttpResponseMessage();

            try
            {
                HttpRequestMessage req = GetRequest(HttpMethod.Delete, url, data);
                // Add Access Token on all Http Requests 
                response = await _client.SendAsync(req);

                // Only 401 is handled here; any other failing status is returned to the caller
                // unchanged.
                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new UnauthorizedAccessException();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // The 401 response from SendAsync has already been assigned, so the caller still
                // receives it.
                PerformDelayedLogout();
            }
            catch (Exception e)
            {
                // A thrown exception, such as a network failure, is reported as 417
                // ExpectationFailed, with the exception message as the reason phrase.
                response.StatusCode = HttpStatusCode.ExpectationFailed;
                response.ReasonPhrase = e.Message;
                ErrLog.Log(e, "HttpRequester.cs", "DeleteAsync");
            }

            return response;
        }

        /// <summary>
        /// Send a GET request to the specified Uri as an asynchronous operation.
        /// </summary>
        public async Task<T> GetAsync<T>(string url)
        {
            // Only timeouts are retried, up to three sends in all. For example, timeouts on
            // attempts 1 and 2 loop again; a third timeout ends with default(T). A cancellation
            // whose inner exception is not a TimeoutException stops after the first attempt.
            int attempts = 0;
            bool finished = false;
            T dataModel = default(T);

            while (!finished)
            {
                try
                {
                    // The attempt is counted before sending, so the check against 3 in the timeout
                    // handler counts sends already made.
                    attempts++;

                    HttpRequestMessage req = GetRequest(HttpMethod.Get, url);
                    var response = await _client.SendAsync(req);

                    if(!response.IsSuccessStatusCode)
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new UnauthorizedAccessException();
                        }
                        else
                        {
                            // The reason phrase becomes the exception message; the general catch
                            // logs it and returns default(T) without retrying.
                            throw new Exception(response.ReasonPhrase);
                        }
                    }

                    // The body is buffered into a MemoryStream and rewound to the start before
                    // being read as text.
                    MemoryStream stream = new MemoryStream();
                    await response.Content.CopyToAsync(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    StreamReader sr = new StreamReader(stream);
                    string content = await sr.ReadToEndAsync();

                    // This handles for when the API returns "the standard" with a Success Flag,
                    // Error Message and Data.
                    if (typeof(T) == typeof(ResultObject))
                        dataModel = JsonConvert.DeserializeObject<T>(content);

                    else
                        dataModel = await DeserializeResponseAsync<T>(response, content);

                    // Success is the only path out of the loop outside the catch blocks.
                    finished = true;
                }
                catch (TaskCanceledException tcex)
                {
                    // Timeout or exception occurred
                    if (attempts == 3 || tcex.InnerException is not TimeoutException)
                    {
                        // Final attempt does not loop again, so return null.
                        finished = true;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // A 401 ends the loop immediately with default(T) and schedules the delayed
                    // logout.
                    dataModel = default(T);
                    finished = true;
                    PerformDelayedLogout();
                }
                catch (Exception ex)
                {
                    dataModel = default(T);
                    finished = true;
                    // Every other failure, including non-401 statuses and JSON errors, ends the
                    // loop without a retry.
                    ErrLog.Log(ex, "HttpRequester.cs", "GetAsync");
                }
            }
            return dataModel;
        }

        /// <summary>
        /// Send a POST Request to the specified Uri as an asynchronous operation
        /// </summary>
        public async Task<HttpResponseMessage> PostAsync(string url, object data = null)
        {
            // As in DeleteAsync, a 401 falls through the catch and returns the 401 response
            // received from the server.
            var response = new HttpResponseMessage();

            try
            {
                HttpRequestMessage req = GetRequest(HttpMethod.Post, url, data);
                response = await _client.SendAsync(req);

                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new UnauthorizedAccessException();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                PerformDelayedLogout();
            }
            catch (Exception e)
            {
                // Unlike DeleteAsync, a thrown exception here yields null, so callers must check
                // the result before using it.
                response = null;
                ErrLog.Log(e, "HttpRequester.cs", "PostAsync");
            }

            return response;
        }

        /// <summary>
        /// Send a POST Request to the specified Uri as an asynchronous operation
        /// </summary>
        public async Task<T> PostAsync<T>(string url, object data = null)
        {
            T responseData = default(T);

            try
            {
                // Sending and 401 detection happen in the untyped overload, so this method only
                // interprets the response it gets back. If that overload returns null, the
                // IsSuccessStatusCode check throws, the general catch logs it, and default(T) is
                // returned.
                HttpResponseMessage response = await this.PostAsync(url, data);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();

                    if (typeof(T) == typeof(ResultObject))
                    {
                        // This is the standard response model using a Success flag, Error Message and Data.
                        responseData = await Task.Run(() => JsonConvert.DeserializeObject<T>(content));
                    }
                    else
                    {
                        // For any T other than ResultObject, the body is treated as a ResultObject
                        // envelope and its Data is unwrapped into T.
                        responseData = await DeserializeResponseAsync<T>(response, content);
                    }
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new UnauthorizedAccessException();
                    }
                    else if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        // A 400 body is read as JSON with a Message field. An empty body
                        // deserializes to null, giving an exception with no message of its own. A
                        // body that is not JSON throws in the parser instead. In every case the
                        // general catch logs the error and returns default(T).
                        var badRequestResponseContent = await response.Content.ReadAsStringAsync();
                        var responseMsg = JsonConvert.DeserializeObject<HttpBadRequestResponse>(badRequestResponseContent);
                        throw new InvalidOperationException(responseMsg?.Message);
                    }
                    else
                    {
                        // Any other failing status becomes an exception carrying the reason
                        // phrase, which is logged and turned into default(T).
                        throw new InvalidOperationException(response.ReasonPhrase);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                responseData = default(T);
                PerformDelayedLogout();
            }
            catch (Exception e)
            {
                responseData = default(T);
                ErrLog.Log(e, "HttpRequester.cs", "PostAsync");
            }

            return responseData;
        }

        /// <summary>
        /// Send a PUT Request to the specified Uri as an asynchronous operation.
        /// </summary>
        public async Task<HttpResponseMessage> PutAsync(string url, object data = null)
        {
            var response = new HttpResponseMessage();

            try
            {
                HttpRequestMessage req = GetRequest(HttpMethod.Put, url, data);
                response = await _client.SendAsync(req);

                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new UnauthorizedAccessException();
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                PerformDelayedLogout();
            }
            catch (Exception e)
            {
                response = null;
                ErrLog.Log(e, "HttpRequester.cs", "PutAsync");
            }

            return response;
        }

        /// <summary>
        /// Parses content as a ResultObject, turns its Data back into JSON text, and deserializes
        /// that text as T. For example, Data 5 is held as a number whose ToString is "5", which
        /// becomes the int 5. Data {"Id":5} becomes a model with Id 5.
        /// </summary>
        public async Task<T> DeserializeResponseAsync<T>(HttpResponseMessage response, string content)
        {
            ResultObject result = null;
            string resultStringData = null;
            T responseData = default(T);

            try
            {
                // A non-success response returns default(T) without logging.
                if (response.IsSuccessStatusCode)
                {
                    result = await Task.Run(() => JsonConvert.DeserializeObject<ResultObject>(content));
                    if (result != null && result.Data != null)
                    {
                        // Data holds whatever Json.NET produced for an object-typed property, so
                        // ToString yields JSON text for objects and arrays but bare text for
                        // strings. Bare string text is why the string case below rebuilds it.
                        resultStringData = await Task.Run(() => result.Data.ToString());

                        if (typeof(T) == typeof(string))
                        {
                            // For string results an array of one string gives that string, so
                            // Data ["abc"] and Data "abc" both deserialize as "abc", and the value
                            // is kept as JSON text. An empty array gives an empty string.
                            Newtonsoft.Json.Linq.JToken data = Newtonsoft.Json.Linq.JToken.FromObject(result.Data);
                            // Arrays of two or more items are passed on unchanged.
                            if (data is Newtonsoft.Json.Linq.JArray array && array.Count <= 1)
                                data = array.Count == 1 ? array[0] : "";
                            resultStringData = data.ToString(Formatting.None);
                        }

                        responseData = await Task.Run(() => JsonConvert.DeserializeObject<T>(resultStringData));
                    }
                    else
                    {
                        responseData = default(T);
                    }
                }
            }
            catch (Exception e)
            {
                responseData = default(T);
                ErrLog.Log(e, "HttpRequester.cs", "DeserializeResponseAsync");
            }

            return responseData;
        }
    }
}
