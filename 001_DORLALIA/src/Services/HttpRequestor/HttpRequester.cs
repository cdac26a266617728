using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Utility;
using Newtonsoft.Json;

namespace DORLALIA.Services.HttpRequestor
{
	/// <summary>
	/// Http requester.
	/// </summary>
	public class HttpRequester : IHttpRequester
	{

		/// <summary>
		/// HttpClienct
		/// </summary>
		private HttpClient _client;
		/// <summary>
		/// HttpRequestMessage
		/// </summary>
		private HttpRequestMessage _request;

		/// <summary>
		/// Raised from GetAsync when the service answers 401 or 403; the stored token is cleared
		/// before subscribers run.
		/// </summary>
		public event EventHandler OnTokenExpired;

		bool _overrideDefaultHeaders = false;
		string _accessToken = string.Empty;
		string? _clientCode = null;

		/// <summary>
		/// HttpRequester - constructor.
		/// </summary>
		public HttpRequester()
		{
			_overrideDefaultHeaders = false;
			_accessToken = AppSettings.AccessToken;
		}//constructor

		/// <summary>
		/// HttpRequester - constructor passing in values for a call.
		/// </summary>
		public HttpRequester(string accessToken)
		{
			_overrideDefaultHeaders = false;
			_accessToken = accessToken;
		}//constructor

		/// <summary>
		/// HttpRequester - constructor passing in values for a call.
		/// </summary>
		/// <param name="clientCode"></param>
		/// <param name="accessToken"></param>
		public HttpRequester(string clientCode, string accessToken)
		{
			// Only this constructor makes the client-code header use the value passed in; the
			// other two send AppSettings.ClientCode.
			_overrideDefaultHeaders = true;
			_clientCode = clientCode;
			_accessToken = accessToken;
		}//constructor

		private void TokenExpired()
		{
			_accessToken = string.Empty;
			EventArgs e = new EventArgs();
			OnTokenExpired?.Invoke(this, e);
		}

		public void SetToken(string accessToken)
		{
			_accessToken = accessToken;
		}

		/// <summary>
		/// InitClientAndRequest
		/// </summary>
		/// <param name="method"></param>
		/// <param name="url"></param>
		/// <param name="headerList"></param>
		/// <param name="data"></param>
		private void InitClientAndRequest(HttpMethod method, string url, object? data = null, List<HttpPostHeader>? headerList = null)
		{
			// A new HttpClient is made for every call, so no default header or handler state
			// carries over from one request to the next.
			_client = new HttpClient();
			_client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			
			_request = new HttpRequestMessage(method, url);
			// Headers are added before the body is set; the extra headers in headerList go on the
			// request, not on its content.
			AddRequestHeaders(headerList);

			// these always need JSON
			if (data != null)
			{
				string body = JsonConvert.SerializeObject(data);
				_request.Content = new StringContent(body, Encoding.UTF8, "application/json");
			}
		}

		/// <summary>
		/// AddRequestHeaders
		/// </summary>
		/// <param name="headerList"></param>
		private void AddRequestHeaders(List<HttpPostHeader>? headerList = null)
		{
			// The bearer value is this requester's token, as the constructor, SetToken or an
			// expiry left it.
			string authToken = "Bearer " + _accessToken;
			_request.Headers.Add("Authorization", authToken);
			// With the client-code constructor and a null code, the header is added with a null
			// value.
			_request.Headers.Add(AppConstants.ClientCodeHeader, _overrideDefaultHeaders ? _clientCode : AppSettings.ClientCode);
			_request.Headers.Add(AppConstants.ClientInterfaceHeader, AppConstants.ClientInterfaceHeaderValue);

			if (headerList != null)
			{
				foreach (HttpPostHeader hdr in headerList)
				{
					// Headers.Add adds a value alongside one already present, so a custom header
					// with the same name as a default one sends both values.
					_request.Headers.Add(hdr.HeaderKey, hdr.HeaderValue);
				}
			}
		}//AddRequestHeaders

		/// <summary>
		/// DeleteAsync - used to send an HTTP DELETE request to a web service
		/// </summary>
		/// <param name="url" >
		/// url of the web service we want to call (e.g. used to delete an item)
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending (optional)
		/// </param>
		/// <returns>
		/// an HttpResponseMessage indicating the result of the call (or null if nothing is being sent back)
		/// </returns>
		public async Task<HttpResponseMessage?> DeleteAsync(string url, object data = null)
		{
			HttpResponseMessage? response = null;

			try
			{
				InitClientAndRequest(HttpMethod.Delete, url, data);
				// Transport failures land in the catch and give null, so callers must test for
				// null before reading the status.
				response = await _client.SendAsync(_request);
				
				if(HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}
			}
			catch (Exception diex)
			{
				// A null return means the request never completed; an error status still comes
				// back as a response.
				response = null;
				ErrLog.Log(diex);
			}
			return response;
		}// DeleteAsync

		/// <summary>
		/// GetAsync - used to call a web service using the HTTP GET request type.
		/// </summary>
		/// <param name="url">
		/// URL of the endpoint we are making the request to.
		/// </param>
		/// <typeparam name="T">
		/// The return type we want the API to return. (e.g. string, list, etc.)
		/// </typeparam>
		/// <returns>
		/// A response whose body is of a generic type. (T)
		/// </returns>
		public async Task<T?> GetAsync<T>(String url)
		{
			// Only timeouts or cancellations (TaskCanceledException) are retried; any other
			// exception ends the loop at once with the default value.
			int attempts = 0;
			bool finished = false;
			T? result = default(T);
			while (!finished)
			{
				try
				{
					attempts++;
					InitClientAndRequest(HttpMethod.Get, url);
					HttpResponseMessage response = await _client.SendAsync(_request);
					
					if (HttpUtil.WasOperationSuccessful(response))
					{
						HttpUtil.ClearLastError();
					}
					else
					{
						await HttpUtil.SetLastResponseErrorMessage(response);
					}
					
					// On a non-success status the result stays at its default, so callers cannot
					// tell an empty body from a failed call by the value alone.
					if (response.IsSuccessStatusCode)
					{
						MemoryStream ms = new MemoryStream();
						await response.Content.CopyToAsync(ms);
						ms.Seek(0, SeekOrigin.Begin);
                        StreamReader sr = new StreamReader(ms);
                        string content = await sr.ReadToEndAsync();

                        // result object just contains success flag and message, so
                        // just convert to that if there.
                        if (typeof(T) == typeof(ResultObject))
						{
							result = JsonConvert.DeserializeObject<T>(content);
						}
						else
						{
							result = JsonConvert.DeserializeObject<T>(content);
						}
					}
					else
					{
						//if we get an Unauthorized or Forbidden status, it is because something when wrong with the token.
						if (response.StatusCode == HttpStatusCode.Forbidden
							|| response.StatusCode == HttpStatusCode.Unauthorized)
						{
							// The loop still finishes after this; the request is not retried with
							// a new token.
							TokenExpired();
						}
					}
					finished = true;
				}
				catch (TaskCanceledException tcex)
				{
					// The third timeout ends the loop, as does a cancellation that was no
					// timeout; other timeouts go round again and build a fresh request.
					if (attempts == 3 || tcex.InnerException is not TimeoutException)
					{
						finished = true;
					}
				}
				catch (Exception diex)
				{
					result = default(T);
					finished = true;
					ErrLog.Log(diex);
				}
			}
			return result;
		}//GetAsync

		/// <summary>
		/// PostAsync - used to call a web service using the HTTP POST type.
		/// </summary>
		/// <param name="url" >
		/// URL of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending.
		/// </param>
		/// <returns>
		/// HttpResonseMessage, whether successful or not.
		/// </returns>
		public async Task<HttpResponseMessage?> PostAsync(string url, object data = null)
		{
			HttpResponseMessage? response = null;
			try
			{
				InitClientAndRequest(HttpMethod.Post, url, data);
				
				response = await _client.SendAsync(_request);
				
				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}
			}
			catch (Exception diex)
			{
				response = null;
				ErrLog.Log(diex);
			}
			return response;
		}//PostAsync		
		
		/// <summary>
		/// PostAsyncWithCustomHeaders - used to call a web service using the HTTP POST type. This lets us do LTI requests.
		/// </summary>
		/// <param name="url" >
		/// URL of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending.
		/// </param>
		/// <param name="headerList">
		/// List of custom headers to add to the request.
		/// </param>
		/// <returns>
		/// HttpResonseMessage, whether successful or not.
		/// </returns>
		public async Task<HttpResponseMessage?> PostAsyncWithCustomHeaders(string url, object? data, List<HttpPostHeader>? headerList)
		{
			HttpResponseMessage? response = null;

			try
			{
				InitClientAndRequest(HttpMethod.Post, url, data, headerList);
				
				response = await _client.SendAsync(_request);
				
				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}
			}
			catch (Exception diex)
			{
				response = null;
				ErrLog.Log(diex);
			}
			return response;
		}//PostAsyncWithCustomHeaders

		/// <summary>
		/// PostAsyncWithCustomResult - used to call a webservice using the HTTP POST type and custom return type.
		/// </summary>
		/// <param name="url">
		/// url of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending in the web service.
		/// </param>
		/// <returns>
		/// a response whose body is a generic type. (typeparam T)
		/// </returns>
		public async Task<T?> PostAsyncWithCustomResult<T>(string url, object data = null)
		{
			T? result = default(T);
			try
			{
				HttpResponseMessage? response = await PostAsync(url, data);
				// PostAsync returns null on a transport failure; reading Content then throws, and
				// the catch returns the default value.
				string content = await response.Content.ReadAsStringAsync();

				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}

				  // result object type just contains success flag and message.
				  result = await DeserializeResponseAsync<T>(response, content);

			}
			catch (Exception diex)
			{
				result = default(T);
				ErrLog.Log(diex);
			}
			return result;
		}//PostAsyncWithCustomResult

		/// <summary>
		/// PostAsyncWithCustomContentResult - used to call a web service using the HTTP POST type.
		/// </summary>
		/// <param name="url" >
		/// URL of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending.  Must be exact type expected by service
		/// </param>
		/// <returns>
		/// the response body deserialized to the generic type, or its default if the call failed.
		/// </returns>
		public async Task<T?> PostAsyncWithCustomContentResult<T>(string url, object? data = null, HttpPostHeader? customHeader = null)
		{
			T? result = default(T);
			try
			{
                // A null header list, not an empty one, is passed on when no custom header is
                // given.
                List<HttpPostHeader>? customHdrList = new List<HttpPostHeader>();
                if (customHeader == null)
                {
                    customHdrList = null;
                }
                else
                {
                    customHdrList.Add(customHeader);
                }

				HttpResponseMessage? response = await PostAsyncWithCustomHeaders(url, data, customHdrList);

				// Null means PostAsyncWithCustomHeaders caught an exception, so this message
				// replaces whatever the last error was.
				if(response == null)
				{
					HttpUtil.LastResponseErrorMessage = "Call to API Failed: " + url;
					return result;
				}

				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}


				if (response.IsSuccessStatusCode)
				{
					string content = await response.Content.ReadAsStringAsync();

					// Content that fails this check gives the default value instead of throwing
					// from JsonConvert.
					if (HttpUtil.WasJsonConversionSuccessful(content))
					{
						result = await Task.Run(() => JsonConvert.DeserializeObject<T>(content));
					}
					else
					{
						result = default(T);
					}
				}
				else
				{
					result = default(T);

					// Frame 0 is this method itself; the file name needs debug symbols and can be
					// null without them.
					string thisFile = new StackTrace(true).GetFrame(0).GetFileName();
					string thisMethod = new StackTrace(true).GetFrame(0).GetMethod().Name;
					ErrLog.Log(thisFile, thisMethod, response.StatusCode.ToString());
				}

			}
			catch (Exception diex)
			{
				result = default(T);
				ErrLog.Log(diex);
			}
			return result;
		}//PostAsyncWithCustomContentResult

		/// <summary>
		/// PostAsyncWithResultObject - used to call a webservice using the HTTP POST type and custom return type.
		/// </summary>
		/// <param name="url">
		/// url of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending in the web service.
		/// </param>
		/// <returns>
		/// The response object returned from the web service.
		/// </returns>
		public async Task<ResultObject?> PostAsyncWithResultObject(string url, object data)
		{
			ResultObject? result = null;
			try
			{
				HttpResponseMessage? response = await PostAsync(url, data);
				// On a null response this throws and the catch returns null, so the result is null
				// for a transport failure and for any error status.
				string content = await response.Content.ReadAsStringAsync();

				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}

				//DeviceInterfaceAPI will return a response object in the body of their responses (ResultObject)
				if (response.IsSuccessStatusCode)
				{
					result = JsonConvert.DeserializeObject<ResultObject>(content);
				}
				else if (response.StatusCode == HttpStatusCode.BadRequest)
				{
					// The body was already read into content above; reading it a second time
					// relies on the content being buffered.
					string badRequestResponseContent = await response.Content.ReadAsStringAsync();
					HttpBadRequestResponse? responseMsg = JsonConvert.DeserializeObject<HttpBadRequestResponse>(badRequestResponseContent);
					// The message from a 400 body is only logged, through the catch below; the
					// caller receives null.
					throw new InvalidOperationException(responseMsg?.Message);
				}
				else
				{
					throw new InvalidOperationException(response.ReasonPhrase);
				}
			}
			catch (Exception diex)
			{
				result = null;
				ErrLog.Log(diex);
			}
			return result;
		}//PostAsyncWithResultObject

		/// <summary>
		/// PutAsync - used to call a web service using the HTTP PUT request.
		/// </summary>
		/// <param name="url">
		/// url of the web service we want to call.
		/// </param>
		/// <param name="data">
		/// The body of the request we are sending.
		/// </param>
		/// <returns>
		/// HttpResonseMessage, whether successful or not.
		/// </returns>
		public async Task<HttpResponseMessage?> PutAsync(string url, object? data = null)
		{
			HttpResponseMessage? response = null;

			try
			{
				InitClientAndRequest(HttpMethod.Put, url, data);
				
				response = await _client.SendAsync(_request);

				if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}
			}
			catch (Exception diex)
			{
				response = null;
				ErrLog.Log(diex);
			}
			return response;
		}//PutAsync	

		/// <summary>
		/// DeserializeResponseAsync
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="response"></param>
		/// <returns></returns>
		public async Task<T?> DeserializeResponseAsync<T>(HttpResponseMessage response, string content)
		{
			T? responseData = default(T);

			{
				try
				{
					if (response.IsSuccessStatusCode)
					{
						ResultObject? result = await Task.Run(()=>JsonConvert.DeserializeObject<ResultObject>(content));
						if (result != null && result.Data != null)
						{
							string resultStringData = await Task.Run(()=>result.Data.ToString());
							if (typeof(T) == typeof(string))
							{
                                // For a string target an array of one string becomes that
                                // string; for example, ["abc"] and "abc" both become "abc", and
                                // the value is kept as JSON text. An empty array gives an empty
                                // string rather than null.
                                Newtonsoft.Json.Linq.JToken data = Newtonsoft.Json.Linq.JToken.FromObject(result.Data);
                                if (data is Newtonsoft.Json.Linq.JArray array && array.Count <= 1)
                                    data = array.Count == 1 ? array[0] : "";
                                resultStringData = data.ToString(Formatting.None);
                            }

                            responseData = await Task.Run(()=>JsonConvert.DeserializeObject<T>(resultStringData));
						}
						else
						{
							responseData = await Task.Run(()=>JsonConvert.DeserializeObject<T>(content));
						}
					}
				}
				catch (Exception diex)
				{
					responseData = default(T);
					ErrLog.Log(diex);
				}
			}
			return responseData;
		}

        public async Task<T?> PostAsyncWithCustomResultAndCustomHeader<T>(string url, object? data, HttpPostHeader customHeader)
        {
			T? result = default(T);
			try
			{
                // The list always holds customHeader, even when it is null; a null entry makes
                // AddRequestHeaders throw, and the catch then returns the default value.
                List<HttpPostHeader> customHdrList = new List<HttpPostHeader>() { customHeader };
				HttpResponseMessage? response = await PostAsyncWithCustomHeaders(url, data, customHdrList);
				string content = await response.Content.ReadAsStringAsync();

                if (HttpUtil.WasOperationSuccessful(response))
				{
					HttpUtil.ClearLastError();
				}
				else
				{
					await HttpUtil.SetLastResponseErrorMessage(response);
				}
				
				// result object just contains success flag and message, so
				// just convert to that if there.
				result = await DeserializeResponseAsync<T>(response, content);
			}
			catch (Exception diex)
			{
				result = default(T);
				ErrLog.Log(diex);
			}
            return result;
        }
    }
}
